// Plain stand-in for the host application's library WCSQLDB, not the real one: the project's
// categories and the category IDs written for each card are kept in memory, not in a database.
using System;
using System.Collections.Generic;
using WSBKernel;

namespace WCSQLDB
{
    /// <summary>
    /// The categories the software creates: the two labels' roots, each label's unfiled category
    /// and the recycle bin.
    /// </summary>
    public enum WCSpecCate
    {
        WC_SPECCATE_CONTACTS,
        WC_SPECCATE_ORGS,
        WC_SPECCATE_CONTACTS_UNFILED,
        WC_SPECCATE_ORGS_UNFILED,
        WC_SPECCATE_RECYCLE,
    }

    public static class WCSpecCategory
    {
        /// <summary>
        /// Each special category's fixed ID is its enum name.
        /// </summary>
        public static string ConvertID2String(WCSpecCate cate)
        {
            return cate.ToString();
        }

        public static bool IsDefaultCategory(string categoryID)
        {
            foreach (WCSpecCate cate in Enum.GetValues(typeof(WCSpecCate)))
            {
                if (ConvertID2String(cate) == categoryID)
                    return true;
            }
            return false;
        }

        public static bool IsRoot(string categoryID)
        {
            return categoryID == ConvertID2String(WCSpecCate.WC_SPECCATE_CONTACTS)
                || categoryID == ConvertID2String(WCSpecCate.WC_SPECCATE_ORGS);
        }

        public static bool IsRecycle(string categoryID)
        {
            return categoryID == ConvertID2String(WCSpecCate.WC_SPECCATE_RECYCLE);
        }

        public static bool IsUnFiled(string categoryID)
        {
            return categoryID == ConvertID2String(WCSpecCate.WC_SPECCATE_CONTACTS_UNFILED)
                || categoryID == ConvertID2String(WCSpecCate.WC_SPECCATE_ORGS_UNFILED);
        }

        public static WCSpecCate GetUnFiled(WCLabelID labelID)
        {
            if (labelID == WCLabelID.WC_LABEL_ORGANIZATION)
                return WCSpecCate.WC_SPECCATE_ORGS_UNFILED;
            return WCSpecCate.WC_SPECCATE_CONTACTS_UNFILED;
        }
    }

    public class Category
    {
        public string CategoryID;
        public string ParentID;
        public string CategoryName;
        public int LabelID;

        public Category(string categoryID, string categoryName)
        {
            CategoryID = categoryID;
            CategoryName = categoryName;
        }
    }

    public class WCCategoryTable
    {
        internal List<Category> m_Categories = new List<Category>();
        internal Dictionary<WSCard, List<string>> m_CardCategories = new Dictionary<WSCard, List<string>>();

        internal Category Find(string categoryID)
        {
            return m_Categories.Find(delegate(Category c) { return c.CategoryID == categoryID; });
        }

        /// <summary>
        /// Removes the category from the store and from every card's stored list, then rebuilds
        /// each stored card's own category list from its stored list.
        /// </summary>
        public WSResult DeleteCategory(string categoryID)
        {
            Category cate = Find(categoryID);
            if (cate == null)
                return new WSResult(false);
            m_Categories.Remove(cate);
            foreach (KeyValuePair<WSCard, List<string>> cardCategories in m_CardCategories)
            {
                cardCategories.Value.RemoveAll(delegate(string id) { return id == categoryID; });
                cardCategories.Key.Category.RemoveAll();
                foreach (string id in cardCategories.Value)
                    cardCategories.Key.Category.AddCate(id);
            }
            return new WSResult(true);
        }
    }

    public class WCDatabase
    {
        public WCCategoryTable category = new WCCategoryTable();
    }

    /// <summary>
    /// One in-memory store per project.
    /// </summary>
    public class WCDBManager
    {
        private Dictionary<Guid, WCDatabase> m_Databases = new Dictionary<Guid, WCDatabase>();

        internal WCDBManager(Guid projectID)
        {
            m_Databases.Add(projectID, new WCDatabase());
        }

        /// <summary>
        /// The project's store, or null for an unknown project.
        /// </summary>
        public WCDatabase GetDB(Guid projectID)
        {
            WCDatabase db;
            m_Databases.TryGetValue(projectID, out db);
            return db;
        }

        /// <summary>
        /// Builds a new tree for the label: its root node, the label's stored categories under it
        /// (Name = ID, Text = name), then its unfiled and recycle nodes.
        /// </summary>
        public WSResult GetDBTree(Guid projectID, int label, ref WCTreeView tree)
        {
            WCDatabase db = GetDB(projectID);
            WCLabelID labelID = (WCLabelID)label;
            if (db == null || (labelID != WCLabelID.WC_LABEL_CONTACT && labelID != WCLabelID.WC_LABEL_ORGANIZATION))
                return new WSResult(false);

            string rootID = WCSpecCategory.ConvertID2String(labelID == WCLabelID.WC_LABEL_ORGANIZATION ? WCSpecCate.WC_SPECCATE_ORGS : WCSpecCate.WC_SPECCATE_CONTACTS);
            tree = new WCTreeView(db.category);
            System.Windows.Forms.TreeNode rootNode = tree.Nodes.Add(rootID, rootID);
            foreach (Category cate in db.category.m_Categories)
            {
                if (cate.LabelID == label)
                    rootNode.Nodes.Add(cate.CategoryID, cate.CategoryName);
            }
            rootNode.Nodes.Add(WCSpecCategory.ConvertID2String(WCSpecCategory.GetUnFiled(labelID)), "Unfiled");
            rootNode.Nodes.Add(WCSpecCategory.ConvertID2String(WCSpecCate.WC_SPECCATE_RECYCLE), "Recycle Bin");
            return new WSResult(true);
        }

        /// <summary>
        /// Stores the card's category IDs; fails for an unknown project or an ID that is neither
        /// stored nor special.
        /// </summary>
        public WSResult ModifyCardCategory(Guid projectID, WSCard card)
        {
            WCDatabase db = GetDB(projectID);
            if (db == null)
                return new WSResult(false);
            List<string> ids = new List<string>();
            for (int i = 0; i < card.Category.Count; i++)
            {
                string id = card.Category[i].ID;
                if (db.category.Find(id) == null && !WCSpecCategory.IsDefaultCategory(id))
                    return new WSResult(false);
                ids.Add(id);
            }
            db.category.m_CardCategories[card] = ids;
            return new WSResult(true);
        }
    }

    /// <summary>
    /// A label's category tree, bound to the store it was built from.
    /// </summary>
    public class WCTreeView : System.Windows.Forms.TreeView
    {
        private WCCategoryTable m_Table;

        internal WCTreeView(WCCategoryTable table)
        {
            m_Table = table;
        }

        /// <summary>
        /// Stores the category and adds its node under the root.
        /// </summary>
        public WSResult AddCategoryNode(Category category)
        {
            m_Table.m_Categories.Add(category);
            Nodes[0].Nodes.Add(category.CategoryID, category.CategoryName);
            return new WSResult(true);
        }

        /// <summary>
        /// Renames the category in the store and in its node.
        /// </summary>
        public WSResult SetCategoryName(int label, string categoryID, string name)
        {
            Category cate = m_Table.Find(categoryID);
            System.Windows.Forms.TreeNode node = Nodes[0].Nodes[categoryID];
            if (cate == null || cate.LabelID != label || node == null)
                return new WSResult(false);
            cate.CategoryName = name;
            node.Text = name;
            return new WSResult(true);
        }
    }
}
