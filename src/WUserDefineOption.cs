/*
 * Wraps WUserdefineOptionUI as the user-define option page under USERDEFINE_OPTION, the ID that
 * page reports in its change notices; OnApply and OnOK both save the list, and OnDefault does
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;
using WSBSystem;

namespace WSAUtilityUI
{
    public class WUserDefineOption:WSOption
    {
        WUserdefineOptionUI m_SettingUI;
        public WUserDefineOption(object lparam)
            : base(lparam)
        {
            m_SettingUI = new WUserdefineOptionUI(lParam);
            OptionUI = m_SettingUI;
            OptionCaption = "UserDefine";
            UFuncID = OptionID.USERDEFINE_OPTION;
        }

        public override void OnApply()
        {
            m_SettingUI.OnBtnApply();
        }

        public override void OnOK()
        {
            m_SettingUI.OnBtnOK();
        }

        public override void OnDefault()
        {
            m_SettingUI.OnBtnDefault();
        }

    }
}
