/*
 * Wraps WRecogSettingUI as the recognition option page and sets its caption and option ID in the
 * constructor; OnApply and OnOK both save the page, and OnDefault does nothing.
 */
using WSBSystem;

namespace WSAUtilityUI
{
    public class WSRecogOption : WSOption
    {
        WRecogSettingUI m_SettingUI;
        public WSRecogOption(object lparam)
            : base(lparam)
        {
            m_SettingUI = new WRecogSettingUI(lParam);
            OptionUI = m_SettingUI;
            OptionCaption = "Recog Option";
            UFuncID = OptionID.RECOGNITION_OPTION;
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
