using System.Windows;
using System.Windows.Controls;
using WSBKernel;
using WSBSystem;

namespace WSAUtilityUI
{
    /// <summary>
    /// WRecogSetting.xaml 的互動邏輯
    /// </summary>
    public partial class WRecogSettingUI : UserControl
    {
        public WRecogSettingUI(object lParam)
        {
            InitializeComponent();
        }


        /// <summary>
        /// Set during loading so that filling the combo boxes and setting SelectedIndex does not
        /// report a user change.
        /// </summary>
        bool IsLoading = false;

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

        WSSystem GetSystem()
        {
            return WSSystem.GetSystem();
        }

        void SaveSetting()
        {
            // A language list with no selection, when the project's language matched no kernel
            // entry, keeps the project's language.
            GetSystem().GetCurrProject().LangFront = GetCharSet(true);
            GetSystem().GetCurrProject().LangBack = GetCharSet(false);
            // The checkbox is not three-state, so after loading IsChecked is true or false and the
            // cast holds.
            GetSystem().GetCurrProject().IsFirstCaption = (bool)cbFirstCaption.IsChecked;
            // The list holds boxed WRECOG_CharSet values, so the selected item unboxes directly.
            GetSystem().GetCurrProject().ChineseOutput = (WRECOG_CharSet)this.cbChineseOpt.SelectedItem;
        }

        WRECOG_CharSet GetCharSet(bool bFront)
        {
            if(bFront)
                return cbFront.SelectedItem != null ? ((WSBKernel.WSCharSet)cbFront.SelectedItem).uID : GetSystem().GetCurrProject().LangFront;
            else
                return cbBack.SelectedItem != null ? ((WSBKernel.WSCharSet)(cbBack.SelectedItem)).uID : GetSystem().GetCurrProject().LangBack;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            IsLoading = true;
            // Loaded fires again each time the page is shown again, so the lists are filled anew.
            cbFront.Items.Clear();
            cbBack.Items.Clear();
            cbChineseOpt.Items.Clear();
            for (int i = 0; i < GetSystem().GetKernelSet().LangCount; i++)
            {
                // Both lists get the kernel entries in kernel order, so list index i is kernel
                // index i.
                cbFront.Items.Add(GetSystem().GetKernelSet()[i]);
                cbBack.Items.Add(GetSystem().GetKernelSet()[i]);
                if (GetSystem().GetCurrProject().LangFront == GetSystem().GetKernelSet()[i].uID)
                {
                    cbFront.SelectedIndex = i;
                }
                if (GetSystem().GetCurrProject().LangBack == GetSystem().GetKernelSet()[i].uID)
                {
                    cbBack.SelectedIndex = i;
                }

            }
            // Order matters: index 0 is traditional and index 1 is simplified, matching the
            // selection below.
            this.cbChineseOpt.Items.Add(WRECOG_CharSet.WSCH_IDS_CHINESETW);
            this.cbChineseOpt.Items.Add(WRECOG_CharSet.WSCH_IDS_CHINESECN);

            // Any output other than the simplified set selects the traditional item.
            if (GetSystem().GetCurrProject().ChineseOutput == WRECOG_CharSet.WSCH_IDS_CHINESECN)
                cbChineseOpt.SelectedIndex = 1;
            else
                cbChineseOpt.SelectedIndex = 0;

            cbFirstCaption.IsChecked = GetSystem().GetCurrProject().IsFirstCaption;

            IsLoading = false;
        }

        private void cbFront_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When user change option in user interface, we need to notify owner this option has changed
            if (IsLoading == false)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.RECOGNITION_OPTION);
        }

        private void cbBack_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When user change option in user interface, we need to notify owner this option has changed
            if (IsLoading == false)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.RECOGNITION_OPTION);
        }
    }
}
