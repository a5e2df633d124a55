/*
 * Builds a right-click menu whose items send card commands to the system singleton. The
 * constructor creates each item with its localized header and click handler in one pass, in groups
 * split by separators. Each handler fetches WSSystem.GetSystem().GetCommand() when clicked and
 * calls one Run method, so the menu holds no state of its own. The mail entry is a submenu whose
 * four children differ only in the SendMailType they pass.
 */
using System.Windows;
using System.Windows.Controls;

namespace WSAUtilityUI
{
    public class WSContextMenu : ContextMenu
    {
        public WSContextMenu()
            : base()
        {
            // Headers and actions all come from the system, so items are built only when GetSystem
            // returns one; otherwise the menu stays empty.
            if (WSBSystem.WSSystem.GetSystem() != null)
            {


                // First group: export, switch to the editing view, delete.
                MenuItem ExportItem = new MenuItem();
                // Headers are the PP_MENU_ strings of WSAUTILITYUI.mlg in menu order; reordering
                // items must keep each string paired with its action.
                ExportItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_FILE_EXPORT);
                ExportItem.Click += ExportItem_Click;
                Items.Add(ExportItem);


                MenuItem EditItem = new MenuItem();
                EditItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT);
                EditItem.Click += EditItem_Click;
                Items.Add(EditItem);
          
                MenuItem DeleteItem = new MenuItem();
                DeleteItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_DEL);
                DeleteItem.Click += DeleteItem_Click;
                Items.Add(DeleteItem);

                // Separators only split the groups visually and have no handlers.
                Items.Add(new Separator());


                // The mark-read header runs RunMakeEdit and the mark-unread header runs
                // RunMakeUnEdit; header names and command names differ, so keep each pair as it
                // stands.
                MenuItem TagEditStatusItem = new MenuItem();
                TagEditStatusItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_MARKREAD);
                TagEditStatusItem.Click += TagEditStatusItem_Click;
                Items.Add(TagEditStatusItem);

                MenuItem TagUnEditStatusItem = new MenuItem();
                TagUnEditStatusItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_MARKUNREAD);
                TagUnEditStatusItem.Click += TagUnEditStatusItem_Click;
                Items.Add(TagUnEditStatusItem);
          
                Items.Add(new Separator());


                // Third group: set category, merge cards, separate cards.
                MenuItem SetCategoryItem = new MenuItem();
                SetCategoryItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_SETTINGCATEGORY);
                SetCategoryItem.Click += SetCategoryItem_Click;
                Items.Add(SetCategoryItem);

            
                MenuItem MergeItem = new MenuItem();
                MergeItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_TOOL_COMBINE);
                MergeItem.Click += MergeItem_Click;
                Items.Add(MergeItem);

                MenuItem SeparateItem = new MenuItem();
                SeparateItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_TOOL_SEPARATE);
                SeparateItem.Click += SeparateItem_Click;
                Items.Add(SeparateItem);

                Items.Add(new Separator());

                // MailItem gets no Click handler; it only opens its submenu, and each child calls
                // RunSendmail with its own send type.
                MenuItem MailItem = new MenuItem();
                MailItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_SEND);

                // The children are created first and attached below, and they appear in the order
                // they are added to MailItem.Items: addresser, duplicate, confidential, appendix.
                MenuItem ToItem = new MenuItem();
                ToItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_ADDRESSER);
                ToItem.Click += ToItem_Click;


                MenuItem CCItem = new MenuItem();
                CCItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_DUPLICATE);
                CCItem.Click += CCItem_Click;

                MenuItem ConfidentialItem = new MenuItem();
                ConfidentialItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_CONFIDENTAL);
                ConfidentialItem.Click += ConfidentialItem_Click;

                MenuItem AppendItem = new MenuItem();
                AppendItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_APPENDIX);
                AppendItem.Click += AppendItem_Click;

                MailItem.ContextMenu = new ContextMenu();
                MailItem.Items.Add(ToItem);
                MailItem.Items.Add(CCItem);
                MailItem.Items.Add(ConfidentialItem);
                MailItem.Items.Add(AppendItem);

                Items.Add(MailItem);


                // The last two items take no arguments, so any link or address they open is chosen
                // by the command object.
                MenuItem WebItem = new MenuItem();
                WebItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_HYPERLINK);
                WebItem.Click += WebItem_Click;

                Items.Add(WebItem);

                MenuItem MapItem = new MenuItem();
                MapItem.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_ADDRESSMAP);
                MapItem.Click += MapItem_Click;

                Items.Add(MapItem);
            }
        }

        /// <summary>
        /// Every handler below resolves the system again at click time instead of keeping a
        /// reference, so it uses whatever GetSystem returns at that moment.
        /// </summary>
        void MapItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunOpenGoogleAddress();
        }
         
        void WebItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunOpenWeb();

        }

        /// <summary>
        /// The four mail handlers differ only in the SendMailType they pass: APPEND for appendix,
        /// BCC for confidential, CC for duplicate, TO for addresser.
        /// </summary>
        void AppendItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunSendmail(WSBSystem.SendMailType.SENDTYPE_APPEND);
        }

        void ConfidentialItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunSendmail(WSBSystem.SendMailType.SENDTYPE_BCC);
        }

        void CCItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunSendmail(WSBSystem.SendMailType.SENDTYPE_CC);
        }

        void ToItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunSendmail(WSBSystem.SendMailType.SENDTYPE_TO);
        }

        void SeparateItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunSeparateCard();
        }

        void MergeItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunMergeCard();
        }

        void SetCategoryItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunSetCategory();
        }

        void TagUnEditStatusItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunMakeUnEdit();
        }

        void TagEditStatusItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunMakeEdit();
        }

        void DeleteItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunDeleteCard();
        }

        /// <summary>
        /// Edit does not run an edit action directly; it switches the view to VIEW_EDITING with
        /// WSKEY_EDITING_NONE as the edit command.
        /// </summary>
        void EditItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunSwitchViewMode(WSBSystem.ViewMode.VIEW_EDITING, WSBSystem.EditCmd.WSKEY_EDITING_NONE);
        }

        void ExportItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunExportCard();
        }

        ~WSContextMenu()
        {

        }

    }
}
