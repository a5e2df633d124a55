using System.Windows;
using System.Windows.Controls;

namespace WSAUtilityUI
{
    /// <summary>
    /// Right-click menu for cards; each item only forwards to a command on the system, which
    /// decides which cards it acts on.
    /// </summary>
    public class WSContextMenu : ContextMenu
    {
        public WSContextMenu()
            : base()
        {
            // Without a system object the menu stays empty, because both the headers and the
            // actions come from it.
            if (WSBSystem.WSSystem.GetSystem() != null)
            {


                MenuItem MenuItem01 = new MenuItem();
                // Headers are the PP_MENU_ strings of WSAUTILITYUI.mlg in menu order; reordering
                // items must keep each string paired with its action.
                MenuItem01.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_FILE_EXPORT);
                MenuItem01.Click += ExportItem_Click;
                Items.Add(MenuItem01);


                MenuItem MenuItem00 = new MenuItem();
                MenuItem00.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT);
                MenuItem00.Click += EditItem_Click;
                Items.Add(MenuItem00);
          
                MenuItem MenuItem02 = new MenuItem();
                MenuItem02.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_DEL);
                MenuItem02.Click += DeleteItem_Click;
                Items.Add(MenuItem02);

                Items.Add(new Separator());


                MenuItem MenuItem03 = new MenuItem();
                MenuItem03.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_MARKREAD);
                MenuItem03.Click += TagEditStatusItem_Click;
                Items.Add(MenuItem03);

                MenuItem MenuItem04 = new MenuItem();
                MenuItem04.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_MARKUNREAD);
                MenuItem04.Click += TagUnEditStatusItem_Click;
                Items.Add(MenuItem04);
          
                Items.Add(new Separator());


                MenuItem MenuItem05 = new MenuItem();
                MenuItem05.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_EDIT_SETTINGCATEGORY);
                MenuItem05.Click += SetCategoryItem_Click;
                Items.Add(MenuItem05);

            
                MenuItem MenuItem06 = new MenuItem();
                MenuItem06.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_TOOL_COMBINE);
                MenuItem06.Click += MergeItem_Click;
                Items.Add(MenuItem06);

                MenuItem MenuItem07 = new MenuItem();
                MenuItem07.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_TOOL_SEPARATE);
                MenuItem07.Click += SeparateItem_Click;
                Items.Add(MenuItem07);

                Items.Add(new Separator());

                // Mail submenu; its four children send as To, CC, BCC (the confidential item) and
                // append.
                MenuItem MenuItem09 = new MenuItem();
                MenuItem09.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_SEND);

                MenuItem MenuItemMail01 = new MenuItem();
                MenuItemMail01.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_ADDRESSER);
                MenuItemMail01.Click += ToItem_Click;


                MenuItem MenuItemMail02 = new MenuItem();
                MenuItemMail02.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_DUPLICATE);
                MenuItemMail02.Click += CCItem_Click;

                MenuItem MenuItemMail03 = new MenuItem();
                MenuItemMail03.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_CONFIDENTAL);
                MenuItemMail03.Click += ConfidentialItem_Click;

                MenuItem MenuItemMail04 = new MenuItem();
                MenuItemMail04.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_MAIL_APPENDIX);
                MenuItemMail04.Click += AppendItem_Click;

                // The submenu gets its own empty context menu, so it does not inherit this one.
                MenuItem09.ContextMenu = new ContextMenu();
                MenuItem09.Items.Add(MenuItemMail01);
                MenuItem09.Items.Add(MenuItemMail02);
                MenuItem09.Items.Add(MenuItemMail03);
                MenuItem09.Items.Add(MenuItemMail04);

                Items.Add(MenuItem09);


                MenuItem MenuItem10 = new MenuItem();
                MenuItem10.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_HYPERLINK);
                MenuItem10.Click += WebItem_Click;

                Items.Add(MenuItem10);

                MenuItem MenuItem11 = new MenuItem();
                MenuItem11.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MENU_RUN_ADDRESSMAP);
                MenuItem11.Click += MapItem_Click;

                Items.Add(MenuItem11);
            }
        }

        /// <summary>
        /// Map and Web items add no check of their own; the commands take their data from the
        /// system.
        /// </summary>
        void MapItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunOpenGoogleAddress();
        }
         
        void WebItem_Click(object sender, RoutedEventArgs e)
        {
            WSBSystem.WSSystem.GetSystem().GetCommand().RunOpenWeb();

        }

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

        void EditItem_Click(object sender, RoutedEventArgs e)
        {
            // Edit opens the editing view with no editing command preselected.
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
