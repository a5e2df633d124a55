/*
 * Wraps a WGeneralOptionUI control as an option page captioned "General" under
 * OptionID.OI_GENERAL. OnApply and OnOK both forward to that control, which writes the settings
 * back.
 */
using System.Windows;
using System.Windows.Controls;

using WSBKernel;
using WCSQLDB;
using WSBUtility;
using WSBSystem;

namespace WSAUtilityUI
{
    public class WGeneralOption : WSOption
    {
        private WGeneralOptionUI m_SettingUI;

        public WGeneralOption(object lparam)
            : base(lparam)
        {
            m_SettingUI = new WGeneralOptionUI(lParam);
            OptionUI = m_SettingUI;
            OptionCaption = "General";
            UFuncID = OptionID.OI_GENERAL;
        }

        public override void OnApply()
        {
            m_SettingUI.OnBtnApply();
        }

        public override void OnOK()
        {
            m_SettingUI.OnBtnOK();
        }
    }
}
