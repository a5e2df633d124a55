/*
 * Builds an options page for choosing which fields appear as list-view columns, in what order, and
 * with what width and alignment. The constructor loads the saved or default column definitions
 * into the right-hand list, then builds one expander of check boxes per field group and pre-checks
 * the boxes whose field already has a column. Checking or unchecking a box adds or removes a list
 * entry. The buttons reorder, remove or reset entries, and the width box and radios edit the
 * selected entry's ColumnDef in place. Edits made through these handlers raise an option-modify
 * notification, and Apply or OK saves the entries in list order and asks the list view to reload.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WSBKernel;
using WSBSystem;
using WSBUtility;

namespace WSAUtilityUI
{
	/// <summary>
	/// Interaction logic for FieldSetting.xaml
	/// </summary>
	public partial class FieldSettingUI : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Column definitions used to decide which boxes start checked: the saved display set, or
		/// the defaults when none is saved or after Default is pressed. It is set only by
		/// LoadColumnSetting and Default_Click, so checking boxes does not change it.
		/// </summary>
		private List<ColumnDefine> m_ColumnDefList = null;

		/// <summary>
		/// Every field check box across all groups, so DelBtn_Click and Default_Click can find a
		/// box by its field ID.
		/// </summary>
		private List<WSCheckField> m_CheckFieldList = null;

        /// <summary>
        /// The project's list-view column store, which supplies the saved and default columns and
        /// receives saves.
        /// </summary>
        private WSBSystem.ListColumn m_listCol;

        /// <summary>
        /// Panel of the user-defined group, group 13, kept so that only that group is rebuilt when
        /// user definitions change; it stays null if that group is never built.
        /// </summary>
        private StackPanel m_UserDefPanel = null;

        /// <summary>
        /// When there is no system or no current project, only InitializeComponent runs, so both
        /// lists stay empty and the fields stay null. lParam is not read.
        /// </summary>
        public FieldSettingUI(object lParam)
		{
			InitializeComponent();
         
            if (null != WSBSystem.WSSystem.GetSystem())
            {
                if (null != WSBSystem.WSSystem.GetSystem().GetCurrProject())
                {
                    this.Loaded += new RoutedEventHandler(FieldSettingUI_Loaded);
                    CurrentFieldsList.SelectionChanged += new SelectionChangedEventHandler(CurrentFieldsList_SelectionChanged);
                    WSBSystem.WSSystem.GetSystem().GetEvent().NotifyListViewColumnSave(this);

                    m_CheckFieldList = new List<WSCheckField>();
                   
                    m_listCol = WSBSystem.WSSystem.GetSystem().GetCurrProject().GetProjectSetting().GetListViewColumn();


                    WSBKernel.WDisplayCard WDC = WSBSystem.WSSystem.GetSystem().GetDisplayCard();
                    // Width edits are committed when the box loses focus, not on each keystroke.
                    ColumnWidth.LostKeyboardFocus += ColumnWidth_LostKeyboardFocus;
                    WSBSystem.WSSystem.GetSystem().GetEvent().OnUserDefineModify += new WSBSystem.WSEvent.EventUserDefineModify(FieldSettingUI_OnUserDefineModify);
                    // This must run before the loop below, because it fills m_ColumnDefList, which
                    // decides which boxes start checked.
                    LoadColumnSetting();
                    int iGroupCount = WDC.GroupCount;
                    // Groups start at 1, so group 0 is never shown, and group 10 is skipped below;
                    // each other group gets one expander.
                    for (int i = 1; i < iGroupCount; i++)
                    {
                        Expander expFields = new Expander();
                        if (i == 10)
                        {
                            continue;
                        }
                        expFields.Header = WDC.GroupName((SHARE_GROUP)i);

                        List<WCFieldCateID> fieldCategories = WDC.GetCatesByGroup((SHARE_GROUP)i);
                        StackPanel CheckFieldSP = new StackPanel();
                        // This is read for every group but used only for group 13.
                        List<WCUserDefine> userDefineFields = WSBSystem.WSSystem.GetSystem().GetCurrProject().GetProjectSetting().GetValidateUserDefine();
                        
                        // Group 13 lists the project's user-defined fields by their own names and
                        // IDs, not by field category.
                        if (i == 13)
                        {
                            m_UserDefPanel = CheckFieldSP;
                            foreach (WCUserDefine oneUserDefine in userDefineFields)
                            {
                                WSCheckField aChkField = new WSCheckField();
                                if (null != m_ColumnDefList)
                                {
                                    foreach (ColumnDefine oneColDef in m_ColumnDefList)
                                    {
                                        if (oneUserDefine.FieldID == oneColDef.wcField)
                                        {
                                            // The handler is attached only after this, so a saved
                                            // column, already in the displayed list, is not added
                                            // again.
                                            aChkField.IsChecked = true;
                                            break;
                                        }                                       
                                    }
                                }
                                aChkField.Header = oneUserDefine.Name;
                                aChkField.FieldID = oneUserDefine.FieldID;
                                aChkField.OnCmdCheck += new WSCheckField.EventCheck(aCheckField_OnCmdCheck);
                                m_CheckFieldList.Add(aChkField);
                                CheckFieldSP.Children.Add(aChkField);
                            }

                        }
                        else
                        {
                            // Each category's field IDs start at category × 16, and the offset
                            // within the category is added to that base.
                            foreach (WCFieldCateID cateID in fieldCategories)
                            {
                                // A max count of -1 gives one box at the base ID, and the for loop
                                // below then runs zero times. For example, category 3 with max
                                // count 2 gives boxes for IDs 48 and 49, and with -1 it gives one
                                // box for 48.
                                int iMaxCount = WSCard.GetFieldCateMaxCount(cateID);

                                if (iMaxCount == -1)
                                {                            

                                    WCFieldID wcField = (WCFieldID)((int)cateID * 16);
                                    string sName = WDC.FieldName(wcField);
                                    WSCheckField aChkField = new WSCheckField();
                                    if (null != m_ColumnDefList)
                                    {
                                        foreach (ColumnDefine oneColDef in m_ColumnDefList)
                                        {
                                            if (oneColDef.wcField == wcField)
                                            {
                                                aChkField.IsChecked = true;
                                                break;
                                            }
                                        }
                                    }
                                    aChkField.Header = sName;
                                    aChkField.FieldID = wcField;
                                    aChkField.OnCmdCheck += new WSCheckField.EventCheck(aCheckField_OnCmdCheck);
                                    m_CheckFieldList.Add(aChkField);
                                    CheckFieldSP.Children.Add(aChkField);
                                }
                                for (int i1 = 0; i1 < iMaxCount; i1++)
                                {
                                    WCFieldID wcField = (WCFieldID)((int)cateID * 16 + i1);
                                    string sName = WDC.FieldName(wcField);
                                    WSCheckField aChkField = new WSCheckField();
                                    if (null != m_ColumnDefList)
                                    {
                                        foreach (ColumnDefine oneColDef in m_ColumnDefList)
                                        {
                                            if (oneColDef.wcField == wcField)
                                            {
                                                aChkField.IsChecked = true;
                                                break;
                                            }
                                        }
                                    }
                                    aChkField.Header = sName;
                                    aChkField.FieldID = wcField;
                                    aChkField.OnCmdCheck += new WSCheckField.EventCheck(aCheckField_OnCmdCheck);
                                    m_CheckFieldList.Add(aChkField);
                                    CheckFieldSP.Children.Add(aChkField);
                                }
                            }
                        }
                        expFields.Content = CheckFieldSP;
                        this.AllFieldsList.Children.Add(expFields);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds only the user-defined group; its old boxes leave m_CheckFieldList and the new
        /// ones join it.
        /// </summary>
        void FieldSettingUI_OnUserDefineModify(object sender, UserDefineModifyEventArgs e)
        {
            if (null != m_UserDefPanel)
            {
                if (null != WSBSystem.WSSystem.GetSystem().GetCurrProject())
                {
                    // Old boxes leave m_CheckFieldList before the panel is cleared, so
                    // DelBtn_Click and Default_Click no longer act on controls that are off
                    // screen.
                    foreach (WSCheckField oldChkField in m_UserDefPanel.Children)
                        m_CheckFieldList.Remove(oldChkField);
                    m_UserDefPanel.Children.Clear();
                    List<WCUserDefine> userDefineFields = WSBSystem.WSSystem.GetSystem().GetCurrProject().GetProjectSetting().GetValidateUserDefine();
                    foreach (WCUserDefine oneUserDefine in userDefineFields)
                    {
                        WSCheckField aChkField = new WSCheckField();
                        // Boxes are pre-checked from m_ColumnDefList as last loaded, not from the
                        // entries now shown.
                        if (null != m_ColumnDefList)
                        {
                            foreach (ColumnDefine oneColDef in m_ColumnDefList)
                            {
                                if (oneUserDefine.FieldID == oneColDef.wcField)
                                {
                                    aChkField.IsChecked = true;
                                    break;
                                }
                            }
                        }
                        aChkField.Header = oneUserDefine.Name;
                        aChkField.FieldID = oneUserDefine.FieldID;
                        aChkField.OnCmdCheck += new WSCheckField.EventCheck(aCheckField_OnCmdCheck);
                        m_CheckFieldList.Add(aChkField);
                        m_UserDefPanel.Children.Add(aChkField);
                    }
                }
            }
           
        }

        /// <summary>
        /// Commits the width text to the selected entry's ColumnDef. Text that is not a valid uint,
        /// such as "abc" or "-5", is ignored, the entry keeps its width, and the text box is not
        /// reset.
        /// </summary>
        private void ColumnWidth_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                WSListOptionItem oneItem = CurrentFieldsList.SelectedItem as WSListOptionItem;
                uint uWidth;
                if (null != oneItem && uint.TryParse(tb.Text, out uWidth))
                {
                    oneItem.ColumnDef.uWidth = uWidth;
                    WSystem.GetEvent().NotifyOptionModify(sender, OptionID.DISPFIELD);
                }
            }

        }

        /// <summary>
        /// Selects the first entry, which fills the width and alignment controls, and sets the
        /// captions from the WSAUTILITYUI.mlg string table, keyed by MLG_WSAUTILITYUI.strID values.
        /// </summary>
        void FieldSettingUI_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.CurrentFieldsList.Items.Count > 0)
            {
                CurrentFieldsList.SelectedIndex = 0;
                if (CurrentFieldsList.Items.Count > 1)
                    DownBtn.IsEnabled = true;
            }

            if (null != WSBSystem.WSSystem.GetSystem())
            {
                AllowFieldsBox.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_STATIC_FIELDCANUSE);
                CurrentFieldsBox.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_STATIC_SHOWFIELD);
                FieldDetail.Header = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_STATICE_FIELDDETIAL);
                WidthLabel.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_STATIC_WIDTH);
                PixelLabel.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_STATIC_PIXEL);
                AlignmentLabel.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_STATIC_ALIGN);
                LeftRadio.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_RADIO_ALIGNLEFT);
                CenterRadio.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_RADIO_ALIGNCENTER);
                RightRadio.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_RADIO_ALIGNRIGHT);
                UpBtn.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_BTN_MOVEUP);
                DownBtn.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_BTN_MOVEDOWN);
                RemoveBtn.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_BTN_REMOVE);
                Default.Content = WSBSystem.WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_BTN_DEFAULT);
            }
        }

        /// <summary>
        /// Handles a box's state change. sender is the inner CheckBox that WSCheckField passes on,
        /// e.Param is the field ID, and e.lParam is true when checked and false when unchecked.
        /// </summary>
        void aCheckField_OnCmdCheck(object sender, CheckEventArgs e)
        {
            if (sender is CheckBox)
            {
                if (null != e)
                {
                    if ((bool)e.lParam)
                    {
                        //add
                        WCFieldID FieldID = (WCFieldID)(e.Param);

                        // Field IDs of 0 or below never get an entry.
                        if ((int)FieldID > 0)
                        {
                                WDisplayCard WDC = WSBSystem.WSSystem.GetSystem().GetDisplayCard();
                                string sName = WDC.FieldName(FieldID);
                                WSListOptionItem aListItem = new WSListOptionItem();
                                // A new entry gets a width of 120 and left alignment, is appended,
                                // and is selected so its details show at once.
                                aListItem.SetItem(sName, FieldID, 120, TextAlignment.Left);
                                CurrentFieldsList.Items.Add(aListItem);
                                CurrentFieldsList.SelectedIndex = CurrentFieldsList.Items.Count-1;
                        }
                    }
                    else
                    {
                        //remove
                        WCFieldID FieldID = (WCFieldID)(e.Param);
                        // Removes the first entry for this field, then keeps a selection nearby:
                        // the entry that moved into its index, or the new last entry. With 3
                        // entries, removing index 2 selects index 1, and removing index 0 selects
                        // the old second entry, now at 0.
                        for (int i = 0; i < CurrentFieldsList.Items.Count; i++)
                        {
                            WSListOptionItem aListItem = (WSListOptionItem)CurrentFieldsList.Items[i];
                            if (null != aListItem)
                            {
                                if (aListItem.ColumnDef.wcField == FieldID)
                                {
                                    CurrentFieldsList.Items.RemoveAt(i);
                                    if (i < CurrentFieldsList.Items.Count && i >= 0)
                                        CurrentFieldsList.SelectedIndex = i;
                                    else if(i >= CurrentFieldsList.Items.Count)
                                        if(CurrentFieldsList.Items.Count - 1 >= 0)
                                            CurrentFieldsList.SelectedIndex = CurrentFieldsList.Items.Count - 1; 
                                    break;
                                }
                            }
                        }
                    }
                    // This is raised even when nothing changed, such as an add for field ID 0 or a
                    // remove that found no entry.
                    WSystem.GetEvent().NotifyOptionModify(sender, OptionID.DISPFIELD);
                }
            }
        }

        /// <summary>
        /// Enables Up and Down only where a move is possible and shows the selected entry's width
        /// and alignment. With 4 entries, index 0 disables Up, index 3 disables Down, and indexes 1
        /// and 2 enable both; a single entry disables both.
        /// </summary>
        void CurrentFieldsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ListBox)
            {
                WSListOptionItem aListItem = (WSListOptionItem)((ListBox)sender).SelectedItem;
                if (null != aListItem)
                {
                    int iIndex = ((ListBox)sender).SelectedIndex;

                    if (((ListBox)sender).Items.Count > 1)
                    {
                        if (iIndex == 0)
                        {
                            UpBtn.IsEnabled = false;
                            DownBtn.IsEnabled = true;
                        }
                        else if (iIndex == ((ListBox)sender).Items.Count - 1)
                        {
                            DownBtn.IsEnabled = false;
                            UpBtn.IsEnabled = true;
                        }
                        else
                        {
                            DownBtn.IsEnabled = true;
                            UpBtn.IsEnabled = true;
                       }
                    }
                    else if(((ListBox)sender).Items.Count == 0)
                    {
                        UpBtn.IsEnabled = false;
                        DownBtn.IsEnabled = false;
                        RemoveBtn.IsEnabled = false;
                    }
                    else
                    {
                        UpBtn.IsEnabled = false;
                        DownBtn.IsEnabled = false;
                    }
                    // Any alignment other than Center or Right shows as Left.
                    ColumnWidth.Text = aListItem.ColumnDef.uWidth.ToString();
                    if (aListItem.ColumnDef.colAlign == TextAlignment.Center)
                        CenterRadio.IsChecked = true;
                    else if (aListItem.ColumnDef.colAlign == TextAlignment.Right)
                        RightRadio.IsChecked = true;
                    else
                        LeftRadio.IsChecked = true;
                }
            }
        }
        
        ~FieldSettingUI()
        {
            if (null != m_ColumnDefList)
                m_ColumnDefList.Clear();
            m_ColumnDefList = null;

            if (null != m_CheckFieldList)
                m_CheckFieldList.Clear();
            m_CheckFieldList = null;
        }

        /// <summary>
        /// Fills the displayed list from the saved display columns, or from the project defaults
        /// when the saved set is null or empty, and keeps whichever set was used in
        /// m_ColumnDefList. It appends without clearing, so it expects an empty list.
        /// </summary>
        internal void LoadColumnSetting()
        {
           
            m_ColumnDefList = m_listCol.GetDispaly();

            if (null != m_ColumnDefList && m_ColumnDefList.Count > 0)
            {

                foreach (ColumnDefine aColumn in m_ColumnDefList)
                {
                    WSListOptionItem aListItem = new WSListOptionItem();
                    string sName = WSystem.GetDisplayCard().FieldName(aColumn.wcField);

                    aListItem.SetItem(sName, aColumn.wcField, aColumn.uWidth, aColumn.colAlign);
                    CurrentFieldsList.Items.Add(aListItem);
                }
            }
            else
            {
                m_ColumnDefList = m_listCol.GetDefault();
                foreach (ColumnDefine aColumn in m_ColumnDefList)
                {
                    WSListOptionItem aListItem = new WSListOptionItem();
                    string sName = WSystem.GetDisplayCard().FieldName(aColumn.wcField);

                    aListItem.SetItem(sName, aColumn.wcField, aColumn.uWidth, aColumn.colAlign);
                    CurrentFieldsList.Items.Add(aListItem);
                }
            }
        }

        /// <summary>
        /// Collects each entry's ColumnDef in displayed order, including any width and alignment
        /// edits, saves them, then asks the list view to reload. OnBtnOK does the same steps.
        /// </summary>
        public void OnBtnApply()
        {
       
            List<ColumnDefine> aTmpColumnDefList = new List<ColumnDefine>();

            foreach (WSListOptionItem item in CurrentFieldsList.Items)
            {
                aTmpColumnDefList.Add(item.ColumnDef);
            }
            m_listCol.SaveDispaly(aTmpColumnDefList);
            WSBSystem.WSSystem.GetSystem().GetEvent().NotifyListViewReload(this);

        }

        public void OnBtnOK()
        {
            List<ColumnDefine> aTmpColumnDefList = new List<ColumnDefine>();

            foreach (WSListOptionItem item in CurrentFieldsList.Items)
            {
                aTmpColumnDefList.Add(item.ColumnDef);
            }
            m_listCol.SaveDispaly(aTmpColumnDefList);
            WSBSystem.WSSystem.GetSystem().GetEvent().NotifyListViewReload(this);
        }

        /// <summary>
        /// Calls WSSystem.GetSystem() on each use.
        /// </summary>
        private WSBSystem.WSSystem WSystem
        {
            get { return WSBSystem.WSSystem.GetSystem(); }
        }

        /// <summary>
        /// Moves the selected entry up one place by removing and reinserting it. An entry at index
        /// 2 is reinserted and reselected at 1, and index 0 does nothing.
        /// </summary>
        void UpBtn_Click(object sender, RoutedEventArgs e)
        {
            WSListOptionItem aListItem = (WSListOptionItem)CurrentFieldsList.SelectedItem;
            if (null != aListItem)
            {
                int iIndex = CurrentFieldsList.SelectedIndex;
                if (iIndex > 0)
                {
                    CurrentFieldsList.Items.Remove(aListItem);
                    if (iIndex - 1 >= 0)
                    {
                        CurrentFieldsList.Items.Insert(iIndex - 1, aListItem);
                        CurrentFieldsList.SelectedIndex = iIndex - 1;
                        WSystem.GetEvent().NotifyOptionModify(sender, OptionID.DISPFIELD);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected entry down one place. After removal the list is one shorter, so index
        /// + 1 is still a valid insert position: with 4 entries, index 1 is removed, leaving 3, and
        /// reinserted at 2. The last entry does nothing.
        /// </summary>
        void DownBtn_Click(object sender, RoutedEventArgs e)
        {
            WSListOptionItem aListItem = (WSListOptionItem)CurrentFieldsList.SelectedItem;
            if (null != aListItem)
            {
                int iIndex = CurrentFieldsList.SelectedIndex;
                if (iIndex < CurrentFieldsList.Items.Count - 1)
                {
                    CurrentFieldsList.Items.Remove(aListItem);
                    if (iIndex + 1 <= CurrentFieldsList.Items.Count)
                    {
                        CurrentFieldsList.Items.Insert(iIndex + 1, aListItem);
                        CurrentFieldsList.SelectedIndex = iIndex + 1;
                        WSystem.GetEvent().NotifyOptionModify(sender, OptionID.DISPFIELD);
                    }
                }
            }
        }

        void DelBtn_Click(object sender, RoutedEventArgs e)
        {
            WSListOptionItem aListItem = (WSListOptionItem)CurrentFieldsList.SelectedItem;
            if (null != aListItem)
            {
                int iIndex = CurrentFieldsList.SelectedIndex;
                CurrentFieldsList.Items.Remove(aListItem);
                // If the removed entry was last, the new last entry is selected; otherwise the
                // entry that moved into its index is selected. An emptied list is left with no
                // selection.
                if (iIndex > CurrentFieldsList.Items.Count - 1)
                {
                    if (CurrentFieldsList.Items.Count > 0)
                    {
                        CurrentFieldsList.SelectedIndex = CurrentFieldsList.Items.Count - 1;
                    }
                }
                else if (iIndex >= 0)
                {
                    if (CurrentFieldsList.Items.Count > 0)
                    {
                         CurrentFieldsList.SelectedIndex = iIndex;
                    }
                }

                // The entry is removed before its box is unchecked, so the box's Unchecked event
                // runs aCheckField_OnCmdCheck, which finds no entry left for the field, and
                // nothing is removed twice.
                foreach (WSCheckField checkField in m_CheckFieldList)
                {
                    if (checkField.FieldID == aListItem.ColumnDef.wcField)
                    {
                        checkField.IsChecked = false;
                        break;
                    }
                }
                WSystem.GetEvent().NotifyOptionModify(sender, OptionID.DISPFIELD);
            }
        }

        /// <summary>
        /// Replaces the displayed list with the project defaults and sets each box to match them.
        /// </summary>
        void Default_Click(object sender, RoutedEventArgs e)
        {
            CurrentFieldsList.Items.Clear();
            m_ColumnDefList = m_listCol.GetDefault();
            foreach (ColumnDefine aColumn in m_ColumnDefList)
            {
                WSListOptionItem aListItem = new WSListOptionItem();
                string sName = WSystem.GetDisplayCard().FieldName(aColumn.wcField);
                aListItem.SetItem(sName, aColumn.wcField, aColumn.uWidth, aColumn.colAlign);
                CurrentFieldsList.Items.Add(aListItem);
            }
            foreach (WSCheckField checkField in m_CheckFieldList)
            {
                // The handler is detached while the box state is set, so checking or unchecking
                // does not add or remove entries in the freshly rebuilt list. It is reattached
                // afterwards.
                checkField.OnCmdCheck -= aCheckField_OnCmdCheck;
                // A box ends checked if its field is among the defaults and unchecked otherwise,
                // because each non-matching default sets it false before a match breaks the loop.
                foreach (ColumnDefine aColumn in m_ColumnDefList)
                {
                    if (aColumn.wcField == checkField.FieldID)
                    {
                        checkField.IsChecked = true;
                        break;
                    }
                    checkField.IsChecked = false;
                }
                checkField.OnCmdCheck += aCheckField_OnCmdCheck;
            }
            CurrentFieldsList.SelectedIndex = 0;
            WSystem.GetEvent().NotifyOptionModify(sender, OptionID.DISPFIELD);
        }

        /// <summary>
        /// Writes the checked alignment into the selected entry's ColumnDef; if neither Left nor
        /// Center is checked, it becomes Right.
        /// </summary>
        void Radio_Checked(object sender, RoutedEventArgs e)
        {
            WSListOptionItem aListItem = (WSListOptionItem)CurrentFieldsList.SelectedItem;
            if (null != aListItem)
            {

                if (LeftRadio.IsChecked == true)
                    aListItem.ColumnDef.colAlign = TextAlignment.Left;
                else if (CenterRadio.IsChecked == true)
                    aListItem.ColumnDef.colAlign = TextAlignment.Center;
                else
                    aListItem.ColumnDef.colAlign = TextAlignment.Right;

                WSystem.GetEvent().NotifyOptionModify(sender, OptionID.DISPFIELD);
            }
        }  

    }
}
