/*
 * Shows one list column's name and holds its ColumnDefine, made up of field ID, width and text
 * alignment. SetItem fills both the visible text and the definition, and ColumnDef hands the
 * definition out.
 */
using System;

using System.Windows;
using System.Windows.Controls;


using WSBKernel;

using WCSQLDB;
using WSBUtility;

using WSBSystem;

namespace WSAUtilityUI
{
    /// <summary>
    /// WSListOptionItem.xaml 的交互逻辑
    /// </summary>
    public partial class WSListOptionItem : UserControl
    {
        /// <summary>
        /// Backing store for the private m_ColumnFieldDef property, created in the constructor.
        /// </summary>
        private ColumnDefine m_ColumnFieldDefValue;

        public WSListOptionItem()
        {
            InitializeComponent();
            m_ColumnFieldDef = new ColumnDefine();
        }

        ~WSListOptionItem()
        {
            m_ColumnFieldDef = null;
        }

        private ColumnDefine m_ColumnFieldDef
        {
            get
            {
                return m_ColumnFieldDefValue;
            }
            set
            {
                m_ColumnFieldDefValue = value;
            }
        }

        public string Text
        {
            get
            {
                return theText.Text;
            }
            set
            {
                theText.Text = value;
            }
        }

        public void SetItem(string ColumnName, WCFieldID FieldID, UInt32 Width, TextAlignment colAlign)
        {
            // An empty name or a FieldID not above zero leaves both the text and the definition
            // unchanged; for example, SetItem("", id, 80, TextAlignment.Left) does nothing. A null
            // ColumnName throws here.
            if ((ColumnName.Length > 0) && (FieldID > 0))
            {
                Text = ColumnName;
                if (m_ColumnFieldDef != null)
                {
                    m_ColumnFieldDef.wcField = FieldID;
                    m_ColumnFieldDef.uWidth = Width;
                    m_ColumnFieldDef.colAlign = colAlign;
                }
            }
        }

        public ColumnDefine ColumnDef
        {
            get
            {
                // Returns the same instance that SetItem changes, so a caller's edits to it affect
                // this item.
                return m_ColumnFieldDef;
            }
        }
    }
}
