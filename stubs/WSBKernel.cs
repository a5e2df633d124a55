// Plain stand-in for the host application's library WSBKernel, not the real one: card data,
// field schema and recognition languages held in memory.
using System.Collections.Generic;
using WSBSystem;

namespace WSBKernel
{
    public enum WCLabelID
    {
        WC_LABEL_NIL,
        WC_LABEL_CONTACT,
        WC_LABEL_ORGANIZATION,
    }

    public enum WRECOG_CharSet
    {
        WSCH_IDS_ENGLISH,
        WSCH_IDS_CHINESETW,
        WSCH_IDS_CHINESECN,
        WSCH_IDS_JAPANESE,
    }

    /// <summary>
    /// Groups of card fields; group 10 is not shown on the field page, group 13 holds the
    /// project's user-defined fields.
    /// </summary>
    public enum SHARE_GROUP
    {
        SG_SYSTEM,
        SG_NAME,
        SG_COMPANY,
        SG_TITLE,
        SG_PHONE,
        SG_FAX,
        SG_EMAIL,
        SG_ADDRESS,
        SG_WEB,
        SG_IM,
        SG_IMAGE,
        SG_NOTE,
        SG_DATE,
        SG_USERDEFINE,
    }

    public enum WCFieldCateID
    {
        WC_FC_NIL,
        WC_FC_NAME,
        WC_FC_COMPANY,
        WC_FC_DEPARTMENT,
        WC_FC_JOBTITLE,
        WC_FC_PHONE,
        WC_FC_MOBILE,
        WC_FC_FAX,
        WC_FC_EMAIL,
        WC_FC_ADDRESS,
        WC_FC_WEB,
        WC_FC_IM,
        WC_FC_IMAGE,
        WC_FC_NOTE,
        WC_FC_BIRTHDAY,
        WC_FC_USERDEFINE,
    }

    /// <summary>
    /// A field's ID is its category * 16 + its index within the category.
    /// </summary>
    public enum WCFieldID
    {
        WC_FIELD_NAME = WCFieldCateID.WC_FC_NAME * 16,
        WC_FIELD_COMPANY = WCFieldCateID.WC_FC_COMPANY * 16,
        WC_FIELD_PHONE1 = WCFieldCateID.WC_FC_PHONE * 16,
        WC_FIELD_EMAIL1 = WCFieldCateID.WC_FC_EMAIL * 16,
        WC_FIELD_USERDEFINE = WCFieldCateID.WC_FC_USERDEFINE * 16,
    }

    public class WSResult
    {
        public bool Success { get; private set; }

        internal WSResult(bool bSuccess)
        {
            Success = bSuccess;
        }
    }

    public class WSCharSet
    {
        public WRECOG_CharSet uID { get; private set; }
        private string m_Name;

        internal WSCharSet(WRECOG_CharSet id, string name)
        {
            uID = id;
            m_Name = name;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    public class WSCardCategory
    {
        public string ID { get; private set; }

        internal WSCardCategory(string id)
        {
            ID = id;
        }
    }

    public class WSCardCategoryList
    {
        private List<WSCardCategory> m_Categories = new List<WSCardCategory>();

        public int Count
        {
            get { return m_Categories.Count; }
        }

        public WSCardCategory this[int index]
        {
            get { return m_Categories[index]; }
        }

        public void RemoveAll()
        {
            m_Categories.Clear();
        }

        public void AddCate(string id)
        {
            m_Categories.Add(new WSCardCategory(id));
        }
    }

    public class WSCard
    {
        public string Name { get; private set; }
        public WSCardCategoryList Category { get; private set; }

        public WSCard(string name)
        {
            Name = name;
            Category = new WSCardCategoryList();
        }

        /// <summary>
        /// -1 for a category that holds one field, n for one that repeats n times.
        /// </summary>
        public static int GetFieldCateMaxCount(WCFieldCateID cateID)
        {
            switch (cateID)
            {
                case WCFieldCateID.WC_FC_PHONE:
                case WCFieldCateID.WC_FC_EMAIL:
                    return 3;
                case WCFieldCateID.WC_FC_MOBILE:
                case WCFieldCateID.WC_FC_FAX:
                case WCFieldCateID.WC_FC_ADDRESS:
                case WCFieldCateID.WC_FC_WEB:
                case WCFieldCateID.WC_FC_IM:
                    return 2;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// Names of the card schema: groups, field categories, fields and labels.
    /// </summary>
    public class WDisplayCard
    {
        private static readonly string[] m_GroupNames =
        {
            "System", "Name", "Company", "Title", "Phone", "Fax", "E-mail",
            "Address", "Web", "Instant Messaging", "Image", "Note", "Date", "User Defined",
        };

        private static readonly WCFieldCateID[][] m_GroupCates =
        {
            new WCFieldCateID[] { },
            new[] { WCFieldCateID.WC_FC_NAME },
            new[] { WCFieldCateID.WC_FC_COMPANY, WCFieldCateID.WC_FC_DEPARTMENT },
            new[] { WCFieldCateID.WC_FC_JOBTITLE },
            new[] { WCFieldCateID.WC_FC_PHONE, WCFieldCateID.WC_FC_MOBILE },
            new[] { WCFieldCateID.WC_FC_FAX },
            new[] { WCFieldCateID.WC_FC_EMAIL },
            new[] { WCFieldCateID.WC_FC_ADDRESS },
            new[] { WCFieldCateID.WC_FC_WEB },
            new[] { WCFieldCateID.WC_FC_IM },
            new[] { WCFieldCateID.WC_FC_IMAGE },
            new[] { WCFieldCateID.WC_FC_NOTE },
            new[] { WCFieldCateID.WC_FC_BIRTHDAY },
            new[] { WCFieldCateID.WC_FC_USERDEFINE },
        };

        private static readonly string[] m_CateNames =
        {
            "", "Name", "Company", "Department", "Job Title", "Phone", "Mobile", "Fax", "E-mail",
            "Address", "Web", "IM", "Image", "Note", "Birthday", "User Defined",
        };

        private WCProjectSetting m_Setting;

        internal WDisplayCard(WCProjectSetting setting)
        {
            m_Setting = setting;
        }

        public int GroupCount
        {
            get { return m_GroupNames.Length; }
        }

        public string GroupName(SHARE_GROUP group)
        {
            return m_GroupNames[(int)group];
        }

        public List<WCFieldCateID> GetCatesByGroup(SHARE_GROUP group)
        {
            return new List<WCFieldCateID>(m_GroupCates[(int)group]);
        }

        /// <summary>
        /// A user-defined field gives the project's entry name; any other gives its category's
        /// name, with its number for a repeated field ("Phone 2").
        /// </summary>
        public string FieldName(WCFieldID fieldID)
        {
            for (int i = 0; i < m_Setting.UserDefineCount; i++)
            {
                if (m_Setting.GetUserDefineByIdx(i).FieldID == fieldID)
                    return m_Setting.GetUserDefineByIdx(i).Name;
            }
            WCFieldCateID cateID = (WCFieldCateID)((int)fieldID / 16);
            string name = m_CateNames[(int)cateID];
            if (WSCard.GetFieldCateMaxCount(cateID) > 0)
                name += " " + ((int)fieldID % 16 + 1);
            return name;
        }

        public string LabelName(WCLabelID labelID)
        {
            switch (labelID)
            {
                case WCLabelID.WC_LABEL_CONTACT:
                    return "Contacts";
                case WCLabelID.WC_LABEL_ORGANIZATION:
                    return "Organizations";
                default:
                    return "";
            }
        }
    }
}
