using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WSAUtilityUI
{
    /// <summary>
    /// WSThreeStateCheckBox.xaml 的互動邏輯
    /// </summary>
    public partial class WSThreeStateCheckBox : UserControl
    {
        public WSThreeStateCheckBox()
        {
            this.InitializeComponent();

            editBox = new TextBox();
            CheckNum = 0;
            bPrimary = false;
            bNew = false;
            bEdit = false;

            theCheck.Click += new RoutedEventHandler(theCheck_Click);
        }

        void theCheck_Click(object sender, RoutedEventArgs e)
        {
            if (OnCmdClick != null)
                OnCmdClick(this, e);
        }

        public delegate void EventClick(object sender, EventArgs e);
        public event EventClick OnCmdClick;

        public string CategoryName;
        public string CategoryID;
        public int CheckNum;
        public bool bPrimary;
        public TextBox editBox;

        private string m_strName;
        public bool bNew;
        public bool bEdit;

        public bool? IsChecked;

        /// <summary>
        /// Returns the caption captured when SetEditStatus began the edit; it is null before the
        /// first call.
        /// </summary>
        public string GetOriginalName()
        {
            return m_strName;
        }

        /// <summary>
        /// Swaps the caption for an editable text box, keeping the old caption so GetOriginalName
        /// can return it; a repeat call while editing keeps the caption and text it has.
        /// </summary>
        public void SetEditStatus()
        {
            // WPF does not allow an element to be added twice, so a repeat call must not add the
            // box again, nor take the emptied caption as the name.
            if (!panel.Children.Contains(editBox))
            {
                m_strName = theCheck.Content.ToString();
                editBox.Text = theCheck.Content.ToString();
                theCheck.Content = "";
                panel.Children.Add(editBox);
            }

            editBox.SelectAll();
            editBox.Focus();
        }

        /// <summary>
        /// Commits the edited text as both the caption and CategoryName, removes the box and clears
        /// the new and edit flags.
        /// </summary>
        public void SetReadStatus()
        {
            theCheck.Content = editBox.Text;
            CategoryName = editBox.Text;
            panel.Children.Remove(editBox);

            bNew = false;
            bEdit = false;
        }

    }
}
