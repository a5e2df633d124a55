/*
 * Category tab whose button captions are localized on load. The Loaded handler, attached in the
 * constructor, fetches each caption by string ID from the WSAUTILITYUI.mlg table through the
 * system object.
 */
using System.Windows;
using System.Windows.Controls;

using WSBSystem;
using WSBKernel;

namespace WSAUtilityUI
{
    /// <summary>
    /// WSCategoryTab.xaml 的交互逻辑
    /// </summary>
    public partial class WSCategoryTab : UserControl
    {
        WCLabelID m_LabelID;

        public WSCategoryTab()
        {
            InitializeComponent();
            // WPF can raise Loaded more than once, so the captions are fetched again on each load.
            Loaded += WSCategoryTab_Loaded;
        }

        void WSCategoryTab_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a system instance, the buttons keep the captions given in XAML.
            if (WSSystem.GetSystem() != null)
            {
                SetPrimaryBtn.Content = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_SET_MAIN_CATEGORY);
                AddCategoryBtn.Content = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_ADD_CATEGORY);
                RenameBtn.Content = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_RENAME);
                DeleteBtn.Content = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_DELETE_CATEGORY);
                OKBtn.Content = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_BTN_OK);
                CancelBtn.Content = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_BTN_CANCEL);
            }
        }
     }
}
