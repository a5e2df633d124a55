/*
 * Registers the field settings page as the option for DISPFIELD and forwards Apply and OK to the
 * page, which saves the column list and asks the list view to reload.
 */
namespace WSAUtilityUI
{
    public class WSFieldOption:WSBSystem.WSOption
    {
        private FieldSettingUI m_FieldsSetting;
        public WSFieldOption(object lParam)
            : base(lParam)
        {
            m_FieldsSetting = new FieldSettingUI(lParam);
            OptionUI = m_FieldsSetting;
            OptionCaption = "Display Fields";
            UFuncID = WSBSystem.OptionID.DISPFIELD;
        }

        public override void OnApply()
        {
            m_FieldsSetting.OnBtnApply();
        }

        public override void OnOK()
        {
            m_FieldsSetting.OnBtnOK();
        }

    }
}
