/*
 * Defines a check box control tied to one field ID that reports each check or uncheck through
 * OnCmdCheck, carrying the field ID and the new state. FieldSettingUI uses it to add or remove
 * column entries.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WSBKernel;

namespace WSAUtilityUI
{
    /// <summary>
    /// Param carries the field ID, and lParam carries the new checked state as a boxed bool.
    /// </summary>
    public class CheckEventArgs : System.EventArgs
    {
        public object Param;
        public object lParam;
    }

    /// <summary>
    /// WSCheckField.xaml 的互動邏輯
    /// </summary>
    public partial class WSCheckField : UserControl
    {
        public delegate void EventCheck(object sender, CheckEventArgs e);
        public event EventCheck OnCmdCheck;
        private WCFieldID m_FieldID;

        public WSCheckField()
        {
            InitializeComponent();
            // Any change to IsChecked, including one made from code, raises these events and so
            // OnCmdCheck, if a handler is attached.
            CheckBoxField.Checked += CheckBoxField_Checked;
            CheckBoxField.Unchecked += CheckBoxField_Unchecked;
            
        }

        void CheckBoxField_Unchecked(object sender, RoutedEventArgs e)
        {
            NotifyCheckCommand(sender, FieldID, false);   
        }

        void CheckBoxField_Checked(object sender, RoutedEventArgs e)
        {
            NotifyCheckCommand(sender, FieldID, true);   
        }

        /// <summary>
        /// Does nothing when no handler is attached. The sender passed on is the inner CheckBox,
        /// not this control.
        /// </summary>
        public void NotifyCheckCommand(object sender, object CmdParam, object lParam)
        {
            if (null != OnCmdCheck)
            {
                CheckEventArgs e = new CheckEventArgs();
                e.Param = CmdParam;
                e.lParam = lParam;
                OnCmdCheck(sender, e);
            }
        }

        public WCFieldID FieldID
        {
            get { return m_FieldID; }
            set { m_FieldID = value; }
        }

        public object Header
        {
            get
            {
                return CheckBoxField.Content;
            }
            set
            {
                CheckBoxField.Content = value;
            }
        }

        public bool? IsChecked
        {
            get
            {
                return CheckBoxField.IsChecked;
            }
            set
            {
                CheckBoxField.IsChecked = value;
            }
        }
     
    }
}
