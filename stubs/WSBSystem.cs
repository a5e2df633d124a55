// Plain stand-in for the host application's library WSBSystem, not the real one: one system
// with one open project, its settings and the shown cards held in memory. It has no main window,
// so notices and card commands are written to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using WCSQLDB;
using WSBKernel;

namespace WSBSystem
{
    public enum OptionID
    {
        OI_GENERAL,
        DISPFIELD,
        RECOGNITION_OPTION,
        USERDEFINE_OPTION,
    }

    public enum WCUDUserfor
    {
        USERFOR_ALPHABET,
        USERFOR_ASIAN,
        USERFOR_NORECOG,
    }

    public enum ValidateUsefor
    {
        ACCEPT,
        INVALIDATE_NAME,
        INVALIDATE_KEY,
    }

    public enum SendMailType
    {
        SENDTYPE_TO,
        SENDTYPE_CC,
        SENDTYPE_BCC,
        SENDTYPE_APPEND,
    }

    public enum ViewMode
    {
        VIEW_EDITING,
    }

    public enum EditCmd
    {
        WSKEY_EDITING_NONE,
    }

    public class XGlobalStorage
    {
        public enum NAME_ARRAY
        {
            NA_FIRSTLAST,
            NA_LASTFIRST,
        }
    }

    /// <summary>
    /// The one system instance, created on first call with one open project.
    /// </summary>
    public class WSSystem
    {
        private static WSSystem m_System;

        private WSKernelSet m_KernelSet = new WSKernelSet();
        private WSGlobalObj m_GlobalObj = new WSGlobalObj();
        private WSEvent m_Event = new WSEvent();
        private WSProject m_Project;
        private WDisplayCard m_DisplayCard;
        private WCDBManager m_DB;
        private WSCommand m_Command;
        private Dictionary<string, Dictionary<ushort, string>> m_UIStrings = new Dictionary<string, Dictionary<ushort, string>>();

        private WSSystem()
        {
            m_Project = new WSProject(m_KernelSet);
            m_DisplayCard = new WDisplayCard(m_Project.GetProjectSetting());
            m_DB = new WCDBManager(m_Project.DBID);
            m_Command = new WSCommand(m_GlobalObj.CardCollection);
        }

        public static WSSystem GetSystem()
        {
            if (m_System == null)
                m_System = new WSSystem();
            return m_System;
        }

        public WSProject GetCurrProject()
        {
            return m_Project;
        }

        public WSGlobalObj GetGlobalObj()
        {
            return m_GlobalObj;
        }

        public WSEvent GetEvent()
        {
            return m_Event;
        }

        public WDisplayCard GetDisplayCard()
        {
            return m_DisplayCard;
        }

        public WCDBManager GetDB()
        {
            return m_DB;
        }

        public WSKernelSet GetKernelSet()
        {
            return m_KernelSet;
        }

        public WSCommand GetCommand()
        {
            return m_Command;
        }

        /// <summary>
        /// Reads the table file from the program folder once, one "id=text" a line; an id the
        /// table lacks, or a missing file, gives "".
        /// </summary>
        public string GetUIString(string file, ushort id)
        {
            Dictionary<ushort, string> table;
            if (!m_UIStrings.TryGetValue(file, out table))
            {
                table = new Dictionary<ushort, string>();
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int iEqual = line.IndexOf('=');
                        ushort key;
                        if (iEqual > 0 && ushort.TryParse(line.Substring(0, iEqual), out key))
                            table[key] = line.Substring(iEqual + 1);
                    }
                }
                m_UIStrings[file] = table;
            }
            string text;
            return table.TryGetValue(id, out text) ? text : "";
        }

        public MessageBoxResult ShowMessageBox(string text, MessageBoxButton button = MessageBoxButton.OK, string caption = null, MessageBoxImage image = MessageBoxImage.None)
        {
            return MessageBox.Show(text, caption, button, image);
        }
    }

    public class WSProject
    {
        private WCProjectSetting m_Setting = new WCProjectSetting();

        public Guid DBID { get; private set; }
        public WRECOG_CharSet LangFront { get; set; }
        public WRECOG_CharSet LangBack { get; set; }
        public WRECOG_CharSet ChineseOutput { get; set; }
        public bool IsFirstCaption { get; set; }

        internal WSProject(WSKernelSet kernelSet)
        {
            DBID = Guid.NewGuid();
            LangFront = kernelSet[0].uID;
            LangBack = kernelSet[0].uID;
            ChineseOutput = WRECOG_CharSet.WSCH_IDS_CHINESETW;
        }

        public WCProjectSetting GetProjectSetting()
        {
            return m_Setting;
        }
    }

    public class WCProjectSetting
    {
        private ListColumn m_ListColumn = new ListColumn();
        private List<WCUserDefine> m_UserDefines = new List<WCUserDefine>();

        public XGlobalStorage.NAME_ARRAY AsiaFullNameArray { get; set; }
        public XGlobalStorage.NAME_ARRAY unAsiaFullNameArray { get; set; }

        internal WCProjectSetting()
        {
            AsiaFullNameArray = XGlobalStorage.NAME_ARRAY.NA_LASTFIRST;
            unAsiaFullNameArray = XGlobalStorage.NAME_ARRAY.NA_FIRSTLAST;
        }

        public ListColumn GetListViewColumn()
        {
            return m_ListColumn;
        }

        public int UserDefineCount
        {
            get { return m_UserDefines.Count; }
        }

        public WCUserDefine GetUserDefineByIdx(int index)
        {
            return m_UserDefines[index];
        }

        /// <summary>
        /// The entries whose name is not empty.
        /// </summary>
        public List<WCUserDefine> GetValidateUserDefine()
        {
            return m_UserDefines.FindAll(oneUserDefine => !string.IsNullOrEmpty(oneUserDefine.Name));
        }

        /// <summary>
        /// Updates the entry with that field ID; an entry it does not hold is added under the
        /// field ID given.
        /// </summary>
        public void UpdateUserDefine(WCFieldID fieldID, string key, string name, WCUDUserfor userfor)
        {
            WCUserDefine userDefine = m_UserDefines.Find(oneUserDefine => oneUserDefine.FieldID == fieldID);
            if (userDefine == null)
            {
                userDefine = new WCUserDefine();
                userDefine.FieldID = fieldID;
                m_UserDefines.Add(userDefine);
            }
            userDefine.Update(name, key, userfor);
        }

        /// <summary>
        /// Tells the open pages that the user-defined entries changed.
        /// </summary>
        public void SaveUserdefine()
        {
            WSSystem.GetSystem().GetEvent().RaiseUserDefineModify(this);
        }
    }

    public class WCUserDefine
    {
        private static WCFieldID s_NextFieldID = WCFieldID.WC_FIELD_USERDEFINE;

        public WCFieldID FieldID { get; internal set; }
        public string Name { get; private set; }
        public string Key { get; private set; }
        public WCUDUserfor UserFor { get; private set; }

        /// <summary>
        /// Gives the new entry the next user-defined field ID not given out yet, so that saving
        /// it again updates the same entry.
        /// </summary>
        public WCUserDefine()
        {
            FieldID = s_NextFieldID++;
        }

        /// <summary>
        /// A copy that keeps the field ID.
        /// </summary>
        public WCUserDefine Clone()
        {
            return (WCUserDefine)MemberwiseClone();
        }

        public void Update(string name, string key, WCUDUserfor userfor)
        {
            Name = name;
            Key = key;
            UserFor = userfor;
        }

        /// <summary>
        /// A name is needed; a key is needed unless the field is not recognized.
        /// </summary>
        public static ValidateUsefor CheckValidate(string name, string key, WCUDUserfor userfor)
        {
            if (string.IsNullOrEmpty(name))
                return ValidateUsefor.INVALIDATE_NAME;
            if (string.IsNullOrEmpty(key) && userfor != WCUDUserfor.USERFOR_NORECOG)
                return ValidateUsefor.INVALIDATE_KEY;
            return ValidateUsefor.ACCEPT;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ColumnDefine
    {
        public WCFieldID wcField;
        public uint uWidth;
        public TextAlignment colAlign;
    }

    /// <summary>
    /// The project's list view columns: the saved list, empty until saved, and the defaults.
    /// </summary>
    public class ListColumn
    {
        private List<ColumnDefine> m_Display = new List<ColumnDefine>();

        public List<ColumnDefine> GetDispaly()
        {
            return new List<ColumnDefine>(m_Display);
        }

        public List<ColumnDefine> GetDefault()
        {
            return new List<ColumnDefine>
            {
                new ColumnDefine { wcField = WCFieldID.WC_FIELD_NAME, uWidth = 150, colAlign = TextAlignment.Left },
                new ColumnDefine { wcField = WCFieldID.WC_FIELD_COMPANY, uWidth = 150, colAlign = TextAlignment.Left },
                new ColumnDefine { wcField = WCFieldID.WC_FIELD_PHONE1, uWidth = 120, colAlign = TextAlignment.Left },
                new ColumnDefine { wcField = WCFieldID.WC_FIELD_EMAIL1, uWidth = 150, colAlign = TextAlignment.Left },
            };
        }

        public void SaveDispaly(List<ColumnDefine> columns)
        {
            m_Display = new List<ColumnDefine>(columns);
        }
    }

    /// <summary>
    /// The host's base of an option page.
    /// </summary>
    public abstract class WSOption
    {
        protected object lParam;

        public UserControl OptionUI { get; protected set; }
        public string OptionCaption { get; protected set; }
        public OptionID UFuncID { get; protected set; }

        protected WSOption(object lParam)
        {
            this.lParam = lParam;
        }

        public abstract void OnApply();

        public abstract void OnOK();

        /// <summary>
        /// A page with no defaults does nothing.
        /// </summary>
        public virtual void OnDefault()
        {
        }
    }

    public class UserDefineModifyEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The event hub. With no main window to update, each notice is written to the console.
    /// </summary>
    public class WSEvent
    {
        public delegate void EventUserDefineModify(object sender, UserDefineModifyEventArgs e);
        public event EventUserDefineModify OnUserDefineModify;

        internal void RaiseUserDefineModify(object sender)
        {
            if (OnUserDefineModify != null)
                OnUserDefineModify(sender, new UserDefineModifyEventArgs());
        }

        public void NotifyOptionModify(object sender, OptionID optionID)
        {
            Console.WriteLine("NotifyOptionModify: " + optionID);
        }

        public void NotifyGeneralOptionModify(object sender)
        {
            Console.WriteLine("NotifyGeneralOptionModify");
        }

        public void NotifyListViewColumnSave(object sender)
        {
            Console.WriteLine("NotifyListViewColumnSave");
        }

        public void NotifyListViewReload(object sender)
        {
            Console.WriteLine("NotifyListViewReload");
        }

        public void NotifyUpdateAllCategoryNumber(object sender, EventArgs e)
        {
            Console.WriteLine("NotifyUpdateAllCategoryNumber");
        }
    }

    public class WSGlobalObj
    {
        public WSCardCollection CardCollection { get; private set; }

        internal WSGlobalObj()
        {
            CardCollection = new WSCardCollection();
        }
    }

    /// <summary>
    /// The cards the main window shows, which of them are selected, and the label and category
    /// the list view shows (the contacts root until SetCurrent).
    /// </summary>
    public class WSCardCollection
    {
        private List<WSCard> m_Cards = new List<WSCard>();
        private List<WSCard> m_Selected = new List<WSCard>();
        private WCLabelID m_LabelID = WCLabelID.WC_LABEL_CONTACT;
        private WSCardCategory m_Category = new WSCardCategory(WCSpecCategory.ConvertID2String(WCSpecCate.WC_SPECCATE_CONTACTS));

        internal WSCardCollection()
        {
        }

        public void Add(WSCard card, bool selected)
        {
            m_Cards.Add(card);
            if (selected)
                m_Selected.Add(card);
        }

        /// <summary>
        /// A new list, so a caller may delete cards while going through it.
        /// </summary>
        public List<WSCard> GetSelectCards()
        {
            return new List<WSCard>(m_Selected);
        }

        public void Delete(WSCard card)
        {
            m_Cards.Remove(card);
            m_Selected.Remove(card);
        }

        public void SetCurrent(WCLabelID labelID, string categoryID)
        {
            m_LabelID = labelID;
            m_Category = new WSCardCategory(categoryID);
        }

        public WCLabelID GetCurrentLabel()
        {
            return m_LabelID;
        }

        public WSCardCategory GetCurrentCategory()
        {
            return m_Category;
        }
    }

    /// <summary>
    /// The recognition languages of the kernel.
    /// </summary>
    public class WSKernelSet
    {
        private List<WSCharSet> m_Langs = new List<WSCharSet>
        {
            new WSCharSet(WRECOG_CharSet.WSCH_IDS_ENGLISH, "English"),
            new WSCharSet(WRECOG_CharSet.WSCH_IDS_CHINESETW, "Traditional Chinese"),
            new WSCharSet(WRECOG_CharSet.WSCH_IDS_CHINESECN, "Simplified Chinese"),
            new WSCharSet(WRECOG_CharSet.WSCH_IDS_JAPANESE, "Japanese"),
        };

        internal WSKernelSet()
        {
        }

        public int LangCount
        {
            get { return m_Langs.Count; }
        }

        public WSCharSet this[int index]
        {
            get { return m_Langs[index]; }
        }
    }

    /// <summary>
    /// The host's card commands. Its export, view, mail, web and map code is not rebuilt: each
    /// command writes one console line naming it and the number of selected cards.
    /// </summary>
    public class WSCommand
    {
        private WSCardCollection m_Cards;

        internal WSCommand(WSCardCollection cards)
        {
            m_Cards = cards;
        }

        private void Run(string command)
        {
            Console.WriteLine(command + ": " + m_Cards.GetSelectCards().Count + " selected card(s)");
        }

        public void RunExportCard()
        {
            Run("RunExportCard");
        }

        public void RunSwitchViewMode(ViewMode mode, EditCmd cmd)
        {
            Run("RunSwitchViewMode " + mode + " " + cmd);
        }

        public void RunDeleteCard()
        {
            Run("RunDeleteCard");
        }

        public void RunMakeEdit()
        {
            Run("RunMakeEdit");
        }

        public void RunMakeUnEdit()
        {
            Run("RunMakeUnEdit");
        }

        public void RunSetCategory()
        {
            Run("RunSetCategory");
        }

        public void RunMergeCard()
        {
            Run("RunMergeCard");
        }

        public void RunSeparateCard()
        {
            Run("RunSeparateCard");
        }

        public void RunSendmail(SendMailType type)
        {
            Run("RunSendmail " + type);
        }

        public void RunOpenWeb()
        {
            Run("RunOpenWeb");
        }

        public void RunOpenGoogleAddress()
        {
            Run("RunOpenGoogleAddress");
        }
    }
}
