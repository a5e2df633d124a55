/*
 * Edits how full names are ordered for Asian and non-Asian names in the current project's
 * settings, using two pairs of radio buttons. On load, the control copies both stored values into
 * the radios while IsLoading is set, so the check handlers stay quiet. After that, each wired
 * check change reports the General page as modified. SaveSetting, reached through OnBtnApply or
 * OnBtnOK, writes the radio states back and raises a general-option notification.
 */
using System.Windows;
using System.Windows.Controls;

using WSAUtilityUI;

using WSBKernel;
using WCSQLDB;
using WSBUtility;
using WSBSystem;

namespace WSAUtilityUI
{
    /// <summary>
    /// Interaction logic for WGeneralOptionUI.xaml
    /// </summary>
    public partial class WGeneralOptionUI : UserControl
    {
        public WGeneralOptionUI(object lparam)
        {
            InitializeComponent();
        }

         /// <summary>
         /// Set only while UserControl_Loaded pushes stored values into the radios, so the Checked
         /// and Unchecked handlers do not report those programmatic changes as edits.
         /// </summary>
         private bool IsLoading = false;
        private WSSystem GetSystem()
        {
            return WSSystem.GetSystem();
        }

        /// <summary>
        /// Returns the current project's setting object; the other methods spell out the same chain
        /// inline.
        /// </summary>
        private WCProjectSetting GetProjectSetting()
        {
            return GetSystem().GetCurrProject().GetProjectSetting();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // When no system instance exists, nothing is read and the radios keep their XAML
            // states.
            if (GetSystem() != null)
            {
                IsLoading = true;
                // A value matching neither case leaves both Asian radios as they were.
                switch (GetSystem().GetCurrProject().GetProjectSetting().AsiaFullNameArray)
                {
                    case XGlobalStorage.NAME_ARRAY.NA_FIRSTLAST:
                        radFLAsia.IsChecked = true;
                        radLFAsia.IsChecked = false;
                        break;
                    case XGlobalStorage.NAME_ARRAY.NA_LASTFIRST:
                        radFLAsia.IsChecked = false;
                        radLFAsia.IsChecked = true;
                        break;
                }
                switch (GetSystem().GetCurrProject().GetProjectSetting().unAsiaFullNameArray)
                {
                    case XGlobalStorage.NAME_ARRAY.NA_FIRSTLAST:
                        radFLNoasia.IsChecked = true;
                        radLFNoasia.IsChecked = false;
                        break;
                    case XGlobalStorage.NAME_ARRAY.NA_LASTFIRST:
                        radFLNoasia.IsChecked = false;
                        radLFNoasia.IsChecked = true;
                        break;
                }
                // Cleared only after both switches, so every later check change counts as an edit.
                IsLoading = false;

            }

        }


        /// <summary>
        /// Only the first-last radios are read. Anything other than true, including a null
        /// IsChecked, stores NA_LASTFIRST; for example, radFLNoasia unchecked gives
        /// unAsiaFullNameArray = NA_LASTFIRST.
        /// </summary>
        private void SaveSetting()
        {
            if (radFLNoasia.IsChecked == true)
            {
                GetSystem().GetCurrProject().GetProjectSetting().unAsiaFullNameArray = XGlobalStorage.NAME_ARRAY.NA_FIRSTLAST;
            }
            else
                GetSystem().GetCurrProject().GetProjectSetting().unAsiaFullNameArray = XGlobalStorage.NAME_ARRAY.NA_LASTFIRST;

            if (radFLAsia.IsChecked == true)
            {
                GetSystem().GetCurrProject().GetProjectSetting().AsiaFullNameArray = XGlobalStorage.NAME_ARRAY.NA_FIRSTLAST;
            }
            else
            {
                GetSystem().GetCurrProject().GetProjectSetting().AsiaFullNameArray = XGlobalStorage.NAME_ARRAY.NA_LASTFIRST;
            }

            // Listeners are notified only after both values are written, so they see the complete
            // new state.
            GetSystem().GetEvent().NotifyGeneralOptionModify(this);
        }

        public void OnBtnApply()
        {
            SaveSetting();
        }

        /// <summary>
        /// OK performs the same save as Apply.
        /// </summary>
        public void OnBtnOK()
        {
            SaveSetting();
        }

        /// <summary>
        /// Each handler below reports an edit unless the change comes from loading; the last-first
        /// radios have only Unchecked handlers here.
        /// </summary>
        private void radFLAsia_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsLoading)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.OI_GENERAL);
        }

        private void radFLAsia_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!IsLoading)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.OI_GENERAL);
        }

        private void radFLNoasia_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!IsLoading)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.OI_GENERAL);
        }

        private void radFLAsia_Unchecked_1(object sender, RoutedEventArgs e)
        {
            if (!IsLoading)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.OI_GENERAL);
        }

        private void radLFAsia_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!IsLoading)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.OI_GENERAL);
        }

        private void radFLNoasia_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsLoading)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.OI_GENERAL);
        }

        private void radLFNoasia_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!IsLoading)
                GetSystem().GetEvent().NotifyOptionModify(sender, OptionID.OI_GENERAL);
        }

    }
}
