/*
 * Shows the project's user-defined fields in a list and lets the user edit, add and save them. On
 * first load the list is filled from the project setting. Selecting an entry copies it into the
 * text boxes and radio buttons. The update button validates those inputs, changes the selected
 * entry or appends a new one, and notifies the owner. Apply and OK write every entry back and
 * save.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WSBSystem;

namespace WSAUtilityUI
{
    /// <summary>
    /// WUserdefineOption.xaml 的互動邏輯
    /// </summary>
    public partial class WUserdefineOptionUI : UserControl
    {
        public WUserdefineOptionUI(object lParam)
        {
            InitializeComponent();
        }

        bool IsLoading = false;
        WSBSystem.WSSystem GetSystem()
        {
            return WSBSystem.WSSystem.GetSystem();
        }

        WCProjectSetting GetProjectSetting()
        {
            return GetSystem().GetCurrProject().GetProjectSetting();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time the page is shown again; the list, with its unsaved
            // edits, is filled the first time only.
            if (cbUsdefine.Items.Count > 0)
                return;
            IsLoading = true;
            for (int i = 0; i < GetProjectSetting().UserDefineCount; i++)
            {
                // Entries are stored as Clone returns them; the project setting is written only
                // through UpdateUserDefine in SaveSetting.
                cbUsdefine.Items.Add((GetProjectSetting().GetUserDefineByIdx(i)).Clone());
            }
            IsLoading = false;
        }

        public void OnBtnApply()
        {
            SaveSetting();
        }

        public void OnBtnOK()
        {
            SaveSetting();
        }

        public void OnBtnDefault()
        {

        }

        /// <summary>
        /// Writes each list entry by its FieldID, entries added on this page included, then saves
        /// them all with one SaveUserdefine call.
        /// </summary>
        void SaveSetting()
        {
            foreach (WCUserDefine oneUserDefine in cbUsdefine.Items)
            {
                GetProjectSetting().UpdateUserDefine(oneUserDefine.FieldID, oneUserDefine.Key, oneUserDefine.Name, oneUserDefine.UserFor);
            }
            GetProjectSetting().SaveUserdefine();
        }

        /// <summary>
        /// The as cast gives null for a selection that is not a WCUserDefine, and btnUpdate_Click
        /// treats that like no selection.
        /// </summary>
        WCUserDefine GetCurrUserDefine()
        {
            if (cbUsdefine.SelectedItem != null)
            {
                return cbUsdefine.SelectedItem as WCUserDefine;
            }
            return null;
        }

        /// <summary>
        /// The key box is enabled for alphabet and Asian use and disabled for no recognition; any
        /// other value leaves both unchanged.
        /// </summary>
        void SetUserFor(WCUDUserfor userfor)
        {
            switch (userfor)
            {
                case WCUDUserfor.USERFOR_ALPHABET:
                    rbAlpha.IsChecked = true;
                    tbKey.IsEnabled = true;

                    break;
                case WCUDUserfor.USERFOR_ASIAN:
                    rbAsia.IsChecked = true;
                    tbKey.IsEnabled = true;
                    break;
                case WCUDUserfor.USERFOR_NORECOG:
                    rbnorecog.IsChecked = true;
                    tbKey.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// When the selection is cleared, the boxes keep their last text, so the next update adds
        /// that text as a new entry.
        /// </summary>
        private void cbUsdefine_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GetCurrUserDefine() != null)
            {
                tbName.Text = GetCurrUserDefine().Name;
                tbKey.Text = GetCurrUserDefine().Key;
                SetUserFor(GetCurrUserDefine().UserFor);
            }
        }

        /// <summary>
        /// With neither alphabet nor Asian checked, including when no button is checked, the result
        /// is no recognition.
        /// </summary>
        WCUDUserfor GetCurUsefor()
        {
            if (rbAlpha.IsChecked == true)
                return WCUDUserfor.USERFOR_ALPHABET;
            else if (rbAsia.IsChecked == true)
            {
                return WCUDUserfor.USERFOR_ASIAN;
            }
            return WCUDUserfor.USERFOR_NORECOG;
        }


        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // The two rejection statuses only show a message and leave the list unchanged; any
            // other status not listed does nothing.
            WSBSystem.ValidateUsefor status = WCUserDefine.CheckValidate(tbName.Text, tbKey.Text, GetCurUsefor());
            switch (status)
            {
                case ValidateUsefor.INVALIDATE_KEY:
                    GetSystem().ShowMessageBox("key  不能是空白");
                    break;
                case ValidateUsefor.INVALIDATE_NAME:
                    GetSystem().ShowMessageBox("Name 不能是空白");
                    break;
                case ValidateUsefor.ACCEPT:
                    if (GetCurrUserDefine()!=null)
                    {
                        GetCurrUserDefine().Update(tbName.Text, tbKey.Text, GetCurUsefor());
                        // Refresh redraws the list so the edited entry shows its new text.
                        cbUsdefine.Items.Refresh();
                        GetSystem().GetEvent().NotifyOptionModify(this, OptionID.USERDEFINE_OPTION);
                    }
                    else
                    {
                        WCUserDefine NewDef = new WCUserDefine();
                        NewDef.Update(tbName.Text, tbKey.Text, GetCurUsefor());
                        // Selecting the added entry makes later updates change it instead of
                        // adding another.
                        int iidx= cbUsdefine.Items.Add(NewDef);
                        cbUsdefine.SelectedIndex = iidx;
                        cbUsdefine.Items.Refresh();
                        GetSystem().GetEvent().NotifyOptionModify(this, OptionID.USERDEFINE_OPTION);
                    }
                    break;

            }


        }

        private void tbName_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// The IsFocused check limits this to a user's click; when SetUserFor checks a button in
        /// code, it sets the key box itself.
        /// </summary>
        private void rbAlpha_Checked(object sender, RoutedEventArgs e)
        {
            if(rbAlpha.IsFocused)
            {
                tbKey.IsEnabled= true;
            }
        }

        private void rbAsia_Checked(object sender, RoutedEventArgs e)
        {
            if(rbAsia.IsFocused)
            {
                tbKey.IsEnabled = true;
            }
        }

        private void rbnorecog_Checked(object sender, RoutedEventArgs e)
        {
            if(rbnorecog.IsFocused)
            {
                tbKey.IsEnabled = false;
            }
        }
    }
}
