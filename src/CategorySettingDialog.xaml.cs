/*
 * Lets the user edit the categories of the current label and choose which of them the selected
 * cards belong to, then saves both on a background worker. CategorySettingDialog_Loaded reads the
 * category tree and the selected cards. It fills the list with one check box per category, whose
 * state shows how many of those cards carry it, and keeps a name and ID snapshot of the listed
 * categories in m_vCategory. The add, rename, delete, primary and check handlers change only the
 * list's items. OKBtn_Click passes a copy of the items to m_backgroundWorker_DoWork, which
 * compares them with the snapshot to add, rename and delete categories and then rewrites each
 * selected card's category list. m_backgroundWorker_RunWorkerCompleted then refreshes the counts,
 * hands cards that left the shown category to CardCollection.Delete and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;

using System.Windows.Media.Animation;

using WSBKernel;
using WCSQLDB;
using WSBSystem;
using WSBUtility;
using System.Threading;
using System.Resources;

namespace WSAUtilityUI
{
	/// <summary>
	/// CategorySettingDialog.xaml 的互動邏輯
	/// </summary>
	public partial class CategorySettingDialog : Window
	{
        /// <summary>
        /// Category tree for the current project and label, filled through the ref argument of
        /// GetDBTree in CategorySettingDialog_Loaded. DoWork does nothing while it is still null,
        /// and new category nodes and renames are applied through it.
        /// </summary>
        private WCTreeView m_ContactTree = null;
        /// <summary>
        /// Runs the save. It is created in the constructor with progress reports and cancellation
        /// enabled, and started only from OKBtn_Click.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;

        /// <summary>
        /// Label of the current card collection, set on load. It picks the parent ID of new
        /// categories and the unfiled fallback for cards left with no category, and is passed as an
        /// int to the tree and the database.
        /// </summary>
        private WCLabelID m_LabelID = WCLabelID.WC_LABEL_NIL;
        /// <summary>
        /// Maps a category ID to how many selected cards carry it. With three selected cards, an ID
        /// counted 3 times shows checked and one counted once shows indeterminate.
        /// </summary>
        private Dictionary<string, int> m_DTCategory = new Dictionary<string, int>();
        /// <summary>
        /// Names and IDs of the categories listed at load time. DoWork finds renames by matching
        /// items to these entries by ID, and finds deletions as non-default entries whose ID no
        /// item carries any more.
        /// </summary>
        private List<WSCategory> m_vCategory = new List<WSCategory>();
        /// <summary>
        /// True from OKBtn_Click until the worker completes; CancelBtn_Click reads it to decide
        /// whether a save is under way.
        /// </summary>
        private bool m_bSync = false;

		/// <summary>
		/// Wires the tab control's buttons and list to the handlers below and sets up the worker;
		/// the list itself is filled later, in CategorySettingDialog_Loaded.
		/// </summary>
		public CategorySettingDialog()
		{
			this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(CategorySettingDialog_Loaded);
            this.CategoryTabControl.CancelBtn.Click += new RoutedEventHandler(CancelBtn_Click);
            this.CategoryTabControl.OKBtn.Click += new RoutedEventHandler(OKBtn_Click);
            this.CategoryTabControl.AddCategoryBtn.Click += new RoutedEventHandler(AddCategoryBtn_Click);
            this.CategoryTabControl.SetPrimaryBtn.Click += new RoutedEventHandler(SetPrimaryBtn_Click);
            this.CategoryTabControl.RenameBtn.Click += new RoutedEventHandler(RenameBtn_Click);
            this.CategoryTabControl.DeleteBtn.Click += new RoutedEventHandler(DeleteBtn_Click);
            this.CategoryTabControl.ContactListBox.SelectionChanged += new SelectionChangedEventHandler(ContactListBox_SelectionChanged);

            // 訂閱 BackgroundWorker 的事件
            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.WorkerReportsProgress = true;
            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(m_backgroundWorker_ProgressChanged);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
		}

        /// <summary>
        /// Runs once DoWork has returned, on the thread that started the worker, so it may touch
        /// the window. Whatever the outcome, the dialog closes at the end.
        /// </summary>
        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared here so CancelBtn_Click no longer treats the save as running.
            m_bSync = false;

            // A failed save is reported, and the selected cards are left as they are.
            if (e.Error != null)
                WSSystem.GetSystem().ShowMessageBox(e.Error.Message, MessageBoxButton.OK, null, MessageBoxImage.Error);
            else if (WSSystem.GetSystem() != null)
            {
                if (WSSystem.GetSystem().GetGlobalObj() != null)
                {
                    // Also raised by CancelBtn_Click when the dialog is closed during a save.
                    WSSystem.GetSystem().GetEvent().NotifyUpdateAllCategoryNumber(sender, e);

                    // After category settings, remove unselected cards.
                    List<WSCard> theCards = WSSystem.GetSystem().GetGlobalObj().CardCollection.GetSelectCards();
                    // The category the card collection is currently showing; each selected card is
                    // checked against it.
                    string strCateid = WSSystem.GetSystem().GetGlobalObj().CardCollection.GetCurrentCategory().ID;
                    // A card is kept only if one of its categories still has this ID. For example,
                    // while viewing category X, a card saved with X and Y stays, and a card saved
                    // with only Y is passed to CardCollection.Delete.
                    foreach (WSCard card in theCards)
                    {
                        bool bCardInCate = false;
                        for (int i = 0; i < card.Category.Count; i++)
                        {
                            if (card.Category[i].ID == strCateid)
                            {
                                bCardInCate = true;
                                break;
                            }
                        }                        

                        if (!bCardInCate)
                        {
                            WSSystem.GetSystem().GetGlobalObj().CardCollection.Delete(card);
                        }
                    }
                }
            }          

            this.Close();
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call in DoWork. Every such call passes a
        /// status string as UserState, so ToString gives the text shown.
        /// </summary>
        private void m_backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.CategoryTabControl.theProgress.Value = e.ProgressPercentage;
            this.CategoryTabControl.theStatus.Content = e.UserState.ToString();
        }

        /// <summary>
        /// Runs on a worker thread, so it reads the list's items from the copy OKBtn_Click hands it
        /// and only the check boxes' plain fields. The order is fixed: new categories are added,
        /// renamed ones updated, removed ones deleted, and only then are card memberships
        /// rewritten. Progress steps are 0, 5, 10, 20, 30, 70 and 100.
        /// </summary>
        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // When the tree, the system or the project is missing, nothing is saved, yet the
            // worker still completes and the dialog closes.
            if (this.m_ContactTree != null)
            {
                if (WSSystem.GetSystem() != null)
                {
                    if (WSSystem.GetSystem().GetCurrProject() != null)
                    {
                        List<WSThreeStateCheckBox> vNewCategory = new List<WSThreeStateCheckBox>();
                        List<WSCategory> vModifiedCategory = new List<WSCategory>();
                        // The item copy made by OKBtn_Click; each entry is a WSThreeStateCheckBox.
                        List<Object> vItems = (List<Object>)e.Argument;

                        m_backgroundWorker.ReportProgress(0, "checking modified category items.");

                        foreach (Object obj in vItems)
                        {
                            WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)obj;
                            // Loaded gives every listed category its node's ID, so only items made
                            // by AddCategoryBtn_Click still have a null ID and are treated as new.
                            // Other items are matched to the snapshot by ID and count as renamed
                            // when their CategoryName is set and differs from the stored name.
                            if (aCheckBox.CategoryID == null)
                            {
                                vNewCategory.Add(aCheckBox);
                            }
                            else
                            {
                                foreach (WSCategory category in m_vCategory)
                                {
                                    if (category.CategoryID == aCheckBox.CategoryID)
                                    {
                                        if (aCheckBox.CategoryName != null)
                                        {
                                            if (aCheckBox.CategoryName != category.CategoryName)
                                            {
                                                // The snapshot entry takes the new name in place, so
                                                // the rename loop below passes the new name to the
                                                // tree.
                                                category.CategoryName = aCheckBox.CategoryName;
                                                vModifiedCategory.Add(category);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        m_backgroundWorker.ReportProgress(5, "adding category");

                        foreach (WSThreeStateCheckBox aCheckBox in vNewCategory)
                        {
                            WCSQLDB.Category aCategory = new WCSQLDB.Category(null, null);
                            // The new ID is generated here on the worker side, not when the check
                            // box is created, and is written back to the check box for the card
                            // lists below.
                            aCategory.CategoryID = WSBUtility.WSUtility.GetWCID();
                            aCheckBox.CategoryID = aCategory.CategoryID;
                            // Organisation labels get the organisations root as parent and contact
                            // labels the contacts root; for any other label ParentID stays as the
                            // constructor left it.
                            if (m_LabelID == WCLabelID.WC_LABEL_ORGANIZATION)
                                aCategory.ParentID = WCSpecCategory.ConvertID2String(WCSpecCate.WC_SPECCATE_ORGS);
                            else if (m_LabelID == WCLabelID.WC_LABEL_CONTACT)
                                aCategory.ParentID = WCSpecCategory.ConvertID2String(WCSpecCate.WC_SPECCATE_CONTACTS);
                            aCategory.CategoryName = aCheckBox.CategoryName;
                            aCategory.LabelID = (int)m_LabelID;
                            m_ContactTree.AddCategoryNode(aCategory);
                        }

                        m_backgroundWorker.ReportProgress(10, "modify category");

                        foreach (WSCategory aCategory in vModifiedCategory)
                        {
                            // Renames go through the tree, by label, ID and the new name.
                            m_ContactTree.SetCategoryName((int)m_LabelID, aCategory.CategoryID, aCategory.CategoryName);
                        }

                        List<WSCategory> vDeletedCategory = new List<WSCategory>();
                        bool bDeleteCategory = false;

                        m_backgroundWorker.ReportProgress(20, "check deleted category items");

                        // Default categories are never deleted. For the others, bDeleteCategory
                        // turns true when some item still carries the ID, so only categories whose
                        // item was removed from the list are queued. Items added in this session
                        // are not in the snapshot and cannot be queued.
                        foreach (WSCategory category in m_vCategory)
                        {
                            bDeleteCategory = false;

                            if (!WCSpecCategory.IsDefaultCategory(category.CategoryID))
                            {
                                foreach (Object obj in vItems)
                                {
                                    WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)obj;
                                    if (category.CategoryID == aCheckBox.CategoryID)
                                    {
                                        bDeleteCategory = true;
                                    }
                                }

                                if (!bDeleteCategory)
                                    vDeletedCategory.Add(category);
                            }
                        }
                        Guid PDBID = WSSystem.GetSystem().GetCurrProject().DBID;

                        m_backgroundWorker.ReportProgress(30, "delete category");

                        foreach (WSCategory aCategory in vDeletedCategory)
                        {
                            // Deletes straight through the project database's category table,
                            // unlike adds and renames, which go through the tree.
                            WSSystem.GetSystem().GetDB().GetDB(PDBID).category.DeleteCategory(aCategory.CategoryID);
                        }

                        // These lists and the primary ID are computed once and then applied to
                        // every selected card.
                        List<string> vCategory = new List<string>();
                        List<string> vDelCategory = new List<string>();
                        string primaryCategoryID = "";

                        m_backgroundWorker.ReportProgress(70, "set contact data");

                        // Checked items are set on every card, indeterminate (null) items are kept
                        // only on cards that already had them, and unchecked items are dropped.
                        // New items already hold the IDs assigned above, so they can be added to
                        // cards. The primary ID is that of a checked item with bPrimary; if more
                        // than one were flagged, the last in list order would win.
                        foreach (Object obj in vItems)
                        {
                            WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)obj;
                            if (aCheckBox.IsChecked == true)
                            {
                                if (aCheckBox.bPrimary)
                                    primaryCategoryID = aCheckBox.CategoryID;
                                vCategory.Add(aCheckBox.CategoryID);
                            }
                            else if (aCheckBox.IsChecked == null)
                            {
                                vDelCategory.Add(aCheckBox.CategoryID);
                            }
                        }

                        // update select contact                        
                        List<WSCard> theCards = WSSystem.GetSystem().GetGlobalObj().CardCollection.GetSelectCards();

                        foreach (WSCard card in theCards)
                        {
                            // Collects the indeterminate IDs this card already carries, read
                            // before RemoveAll clears them.
                            int nCategoryCount = card.Category.Count;

                            // Delete list
                            List<string> vDelContCategory = new List<string>();
                            for (int i = 0; i < nCategoryCount; i++)
                            {
                                if (vDelCategory.Contains(card.Category[i].ID))
                                {
                                    vDelContCategory.Add(card.Category[i].ID);
                                }
                            }

                            // The list is rebuilt in this order: primary first, then the checked
                            // IDs, then the kept indeterminate ones; Loaded reads a card's first
                            // category as its primary. Example: A checked and primary, B checked,
                            // C indeterminate, D unchecked. A card with C and D becomes A, B, C,
                            // and a card with only D becomes A, B.
                            card.Category.RemoveAll();
                            if (primaryCategoryID.Length > 0)
                            {
                                card.Category.AddCate(primaryCategoryID);

                                if (vDelContCategory.Contains(primaryCategoryID))
                                {
                                    for (int k = 0; k < vDelContCategory.Count; k++)
                                    {
                                        if (vDelContCategory[k] == primaryCategoryID)
                                        {
                                            vDelContCategory.RemoveAt(k);
                                            break;
                                        }
                                    }
                                }
                                if (vCategory.Contains(primaryCategoryID))
                                {
                                    for (int k = 0; k < vCategory.Count; k++)
                                    {
                                        if (vCategory[k] == primaryCategoryID)
                                        {
                                            vCategory.RemoveAt(k);
                                            break;
                                        }
                                    }
                                }
                            }
                            foreach (string id in vCategory)
                            {
                                card.Category.AddCate(id);
                            }

                            foreach (string id in vDelContCategory)
                            {
                                card.Category.AddCate(id);
                            }

                            // A card left with no category, for example when every item is
                            // unchecked, gets the unfiled category of the current label.
                            if (card.Category.Count <= 0)
                                card.Category.AddCate(WCSpecCategory.ConvertID2String(WCSpecCategory.GetUnFiled(m_LabelID)));

                            // Each card is written to the project database separately, after its
                            // category list is complete.
                            WSSystem.GetSystem().GetDB().ModifyCardCategory(PDBID, card);
                        }

                        m_backgroundWorker.ReportProgress(100, "Completed");
                    }
                }
            }
        }

		/// <summary>
		/// Finalizer; clears both collections and drops the references to them.
		/// </summary>
		~CategorySettingDialog()
		{
            this.m_DTCategory.Clear();
            this.m_DTCategory = null;

            this.m_vCategory.Clear();
            this.m_vCategory = null;
		}

        /// <summary>
        /// Enables the edit buttons to suit the selected item; with no selection nothing changes.
        /// For a default category, Add and Set Primary keep whatever state they had.
        /// </summary>
        void ContactListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)this.CategoryTabControl.ContactListBox.SelectedItem;
            if (aCheckBox != null)
            {
                if (WCSpecCategory.IsDefaultCategory(aCheckBox.CategoryID)) //if the item is created by software, it can't be renamed or deleted
                {
                    this.CategoryTabControl.RenameBtn.IsEnabled = false;
                    this.CategoryTabControl.DeleteBtn.IsEnabled = false;
                }
                else
                {
                    // An item with empty content disables all four buttons, including Add and Set
                    // Primary.
                    if (aCheckBox.theCheck.Content.ToString().Length == 0)
                    {
                        this.CategoryTabControl.RenameBtn.IsEnabled = false;
                        this.CategoryTabControl.DeleteBtn.IsEnabled = false;
                        this.CategoryTabControl.AddCategoryBtn.IsEnabled = false;
                        this.CategoryTabControl.SetPrimaryBtn.IsEnabled = false;
                    }
                    else
                    {
                        this.CategoryTabControl.RenameBtn.IsEnabled = true;
                        this.CategoryTabControl.DeleteBtn.IsEnabled = true;
                        this.CategoryTabControl.AddCategoryBtn.IsEnabled = true;
                        this.CategoryTabControl.SetPrimaryBtn.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// After confirmation this only removes the item from the list. The category is deleted
        /// from the database by DoWork when OK finds its ID missing, and closing without OK keeps
        /// it.
        /// </summary>
        void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            string strConfirm = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MSG_DELETECATEGORY);
            if (WSSystem.GetSystem().ShowMessageBox(strConfirm,
                                                    MessageBoxButton.OKCancel,
                                                    null,
                                                    MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)this.CategoryTabControl.ContactListBox.SelectedItem;
                if (aCheckBox != null)
                    this.CategoryTabControl.ContactListBox.Items.Remove(aCheckBox);

                // After removal the last item, if one is left, is selected.
                if (this.CategoryTabControl.ContactListBox.Items.Count > 0)
                    this.CategoryTabControl.ContactListBox.SelectedItem = this.CategoryTabControl.ContactListBox.Items[this.CategoryTabControl.ContactListBox.Items.Count - 1];
            }
        }

        /// <summary>
        /// Puts the selected item in edit mode. The four buttons are disabled here and re-enabled
        /// by editBox_LostKeyboardFocus once a name is accepted.
        /// </summary>
        void RenameBtn_Click(object sender, RoutedEventArgs e)
        {
            WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)this.CategoryTabControl.ContactListBox.SelectedItem;
            if (aCheckBox != null)
            {
                aCheckBox.SetEditStatus();
                // Detached first, so renaming the same item again attaches each handler once.
                aCheckBox.editBox.KeyUp -= new KeyEventHandler(editBox_KeyUp);
                aCheckBox.editBox.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(editBox_LostKeyboardFocus);
                aCheckBox.editBox.KeyUp += new KeyEventHandler(editBox_KeyUp);
                aCheckBox.editBox.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(editBox_LostKeyboardFocus);

                this.CategoryTabControl.RenameBtn.IsEnabled = false;
                this.CategoryTabControl.DeleteBtn.IsEnabled = false;
                this.CategoryTabControl.AddCategoryBtn.IsEnabled = false;
                this.CategoryTabControl.SetPrimaryBtn.IsEnabled = false;
            }            
        }

        /// <summary>
        /// Ends an edit when its text box loses focus, whether directly or through editBox_KeyUp
        /// moving focus to the list. It works on the list's selected item, not on sender.
        /// </summary>
        void editBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is System.Windows.Controls.TextBox) {
                WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)this.CategoryTabControl.ContactListBox.SelectedItem;
                int index = this.CategoryTabControl.ContactListBox.SelectedIndex;
                if (aCheckBox != null)
                {
                    // An empty name: a new item keeps the focus so it cannot be left unnamed,
                    // while an existing one gets its original name back and leaves edit mode only
                    // if that name is not empty.
                    if (aCheckBox.editBox.Text.Length <= 0)
                    {
                        if (aCheckBox.bNew)
                        {
                            aCheckBox.editBox.Focus();
                        }
                        else
                        {
                            aCheckBox.editBox.Text = aCheckBox.GetOriginalName();
                            if (aCheckBox.editBox.Text.Length > 0)
                                aCheckBox.SetReadStatus();
                            this.CategoryTabControl.AddCategoryBtn.IsEnabled = true;
                            this.CategoryTabControl.ContactListBox.Focus();
                        }
                    }
                    else
                    {
                        // A name already used by another item is refused. After the message the
                        // original name is restored, and a pool thread waits 100 ms, then selects
                        // the text, refocuses the box and reselects the item through the
                        // Dispatcher. bEdit stays true until that runs, so a focus loss in between
                        // does not end the edit.
                        if (!this.IsCategoryValid(1, index, aCheckBox.editBox.Text))
                        {
                            string strText = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_MSG_EXISTCATEGORY);
                            WSSystem.GetSystem().ShowMessageBox(strText,
                                                                MessageBoxButton.OK,
                                                                null,
                                                                MessageBoxImage.None);
                            aCheckBox.editBox.Text = aCheckBox.GetOriginalName();
                            aCheckBox.bEdit = true;
                            ThreadPool.QueueUserWorkItem(delegate(System.Object o)
                            {
                                Thread.Sleep(100);
                                aCheckBox.editBox.Dispatcher.Invoke(
                                System.Windows.Threading.DispatcherPriority.Normal,
                                (Action)delegate()
                                {
                                    aCheckBox.editBox.SelectAll();
                                    aCheckBox.editBox.Focus();
                                    this.CategoryTabControl.ContactListBox.SelectedItem = aCheckBox;
                                    aCheckBox.bEdit = false;
                                });
                            }
                            );
                        }
                        else
                        {
                            // An accepted name ends the edit and re-enables the four buttons,
                            // unless the delayed refocus above is still pending.
                            if (!aCheckBox.bEdit)
                            {
                                aCheckBox.SetReadStatus();

                                this.CategoryTabControl.RenameBtn.IsEnabled = true;
                                this.CategoryTabControl.DeleteBtn.IsEnabled = true;
                                this.CategoryTabControl.AddCategoryBtn.IsEnabled = true;
                                this.CategoryTabControl.SetPrimaryBtn.IsEnabled = true;
                                this.CategoryTabControl.ContactListBox.Focus();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when another item's check box content equals CategoryName exactly, with
        /// case counted. The item at index is skipped so an item may keep its own name: with items
        /// "A", "B", "C" and index 1, "A" gives false and "B" gives true. With index -1 every item
        /// is compared.
        /// </summary>
        private bool IsCategoryValid(int Tabindex, int index, string CategoryName)
        {
            bool bRes = true;
            int i = 0;            
            foreach (Object obj in this.CategoryTabControl.ContactListBox.Items)
            {
                if (index != i)
                {
                    WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)obj;
                    if (aCheckBox.theCheck.Content.ToString() == CategoryName)
                    {
                        bRes = false;
                        break;
                    }
                }
                i++;
            }
            return bRes;
        }

        /// <summary>
        /// Return moves focus to the list in every branch, which raises editBox_LostKeyboardFocus,
        /// where the name is checked and the edit ended. Escape cancels the edit instead.
        /// </summary>
        void editBox_KeyUp(object sender, KeyEventArgs e)
        {
            WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)this.CategoryTabControl.ContactListBox.SelectedItem;
            int index = this.CategoryTabControl.ContactListBox.SelectedIndex;
            if (e.Key == Key.Return)
            {
                if (aCheckBox != null)
                {
                    if (aCheckBox.editBox.Text.Length <= 0)
                    {
                        this.CategoryTabControl.ContactListBox.Focus();
                    }
                    else
                    {
                        if (!this.IsCategoryValid(1, index, aCheckBox.editBox.Text))
                        {
                            this.CategoryTabControl.ContactListBox.Focus();
                        }
                        else
                        {
                            this.CategoryTabControl.ContactListBox.Focus();
                        }
                    }
                }
            }
            else if (e.Key == Key.Escape)
            {
                if (aCheckBox != null)
                {
                    // Escape on a new item discards it outright and selects the last remaining
                    // one, if any.
                    if (aCheckBox.bNew)
                    {
                        this.CategoryTabControl.ContactListBox.Items.Remove(aCheckBox);
                        if (this.CategoryTabControl.ContactListBox.Items.Count > 0)
                            this.CategoryTabControl.ContactListBox.SelectedItem = this.CategoryTabControl.ContactListBox.Items[this.CategoryTabControl.ContactListBox.Items.Count - 1];
                    }
                    else
                    {
                        aCheckBox.editBox.Text = aCheckBox.GetOriginalName();
                        aCheckBox.SetReadStatus();
                        this.CategoryTabControl.ContactListBox.Focus();
                    }
                }                
            }
        }

        /// <summary>
        /// At most one item is primary: every item is reset to black, then the selection is marked
        /// blue and checked, on the inner CheckBox and on the outer IsChecked that DoWork reads.
        /// </summary>
        void SetPrimaryBtn_Click(object sender, RoutedEventArgs e)
        {
            foreach (Object obj in this.CategoryTabControl.ContactListBox.Items)
            {
                WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)obj;
                aCheckBox.bPrimary = false;

                SolidColorBrush aBrush = new SolidColorBrush();
                aBrush.Color = Color.FromRgb(0, 0, 0);
                aCheckBox.theCheck.Foreground = aBrush;
            }

            // With no selection, every item just ends up non-primary and black.
            WSThreeStateCheckBox aSelectedCheckBox = (WSThreeStateCheckBox)this.CategoryTabControl.ContactListBox.SelectedItem;
            if (aSelectedCheckBox != null)
            {
                SolidColorBrush aPrimaryBrush = new SolidColorBrush();
                aPrimaryBrush.Color = Color.FromRgb(0, 0, 255);
                aSelectedCheckBox.theCheck.Foreground = aPrimaryBrush;
                aSelectedCheckBox.bPrimary = true;
                aSelectedCheckBox.theCheck.IsChecked = true;
                aSelectedCheckBox.IsChecked = true;
            }
        }

        /// <summary>
        /// Adds an editable item with a free default name. The localized base name is tried first,
        /// then base(1), base(2) and so on against every item's content. If base and base(1) are
        /// taken, i runs 0, 1 and 2, and the result is base(2).
        /// </summary>
        void AddCategoryBtn_Click(object sender, RoutedEventArgs e)
        {
            string strText = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_NEW_CATEGORY);

            bool bRepeat = true;
            int i = 0;
            string text = strText;
            while (bRepeat)
            {
                bRepeat = false;
                if (i > 0)
                    text = strText + "(" + i + ")";
                foreach (Object obj in this.CategoryTabControl.ContactListBox.Items)
                {
                    WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)obj;
                    if (aCheckBox.theCheck.Content.ToString() == text)
                    {
                        bRepeat = true;
                        break;
                    }
                }

                i++;
            }

            // CategoryID stays null, which DoWork reads as a new category. bNew lets Escape
            // discard the item and keeps the focus on it while its name is empty.
            WSThreeStateCheckBox aNewCheck = new WSThreeStateCheckBox();
            aNewCheck.theCheck.Content = text;
            aNewCheck.OnCmdClick += new WSThreeStateCheckBox.EventClick(aCheckBox_OnCmdClick);
            aNewCheck.theCheck.IsThreeState = false;
            // The new item is selected because the edit handlers work on the list's selected item.
            if (this.CategoryTabControl.ContactListBox.Items.Add(aNewCheck) >= 0)
            {
                this.CategoryTabControl.ContactListBox.SelectedItem = aNewCheck;
            }
            aNewCheck.SetEditStatus();
            aNewCheck.editBox.KeyUp += new KeyEventHandler(editBox_KeyUp);
            aNewCheck.editBox.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(editBox_LostKeyboardFocus);
            aNewCheck.bNew = true;

            // The buttons stay disabled until editBox_LostKeyboardFocus accepts the name.
            this.CategoryTabControl.RenameBtn.IsEnabled = false;
            this.CategoryTabControl.DeleteBtn.IsEnabled = false;
            this.CategoryTabControl.AddCategoryBtn.IsEnabled = false;
            this.CategoryTabControl.SetPrimaryBtn.IsEnabled = false;

            // Selection and focus are applied after a 100 ms pause on a pool thread, through the
            // edit box's Dispatcher, since only the UI thread may touch the control.
            ThreadPool.QueueUserWorkItem(delegate(System.Object o)
            {
                Thread.Sleep(100);
                aNewCheck.editBox.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                (Action)delegate()
                {
                    aNewCheck.editBox.SelectAll();
                    aNewCheck.editBox.Focus();
                });
            }
            );
        }

        void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // Set before starting the worker so Cancel knows a save is running. DoWork gets a copy
            // of the list's items, which only this thread may read; the controls are then disabled
            // to keep the check boxes steady while DoWork reads them.
            this.m_bSync = true;
            this.m_backgroundWorker.RunWorkerAsync(this.CategoryTabControl.ContactListBox.Items.Cast<Object>().ToList());

            this.CategoryTabControl.ModifyPanel.IsEnabled = false;
            this.CategoryTabControl.OKBtn.IsEnabled = false;
            this.CategoryTabControl.ContactListBox.IsEnabled = false;

            // The window grows by 60 pixels over half a second as the save starts.
            DoubleAnimation IncreaseHeight = new DoubleAnimation(this.Height,
                                                                this.Height + 60,
                                                                System.TimeSpan.FromMilliseconds(500));
            this.BeginAnimation(Window.HeightProperty, IncreaseHeight);
        }

        /// <summary>
        /// Without a running save, closing discards every change made in the list. During a save,
        /// CancelAsync is called and the count refresh is raised, then the dialog closes without
        /// waiting for the worker.
        /// </summary>
        void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            if (!this.m_bSync)
            {
                this.Close();
            }
            else
            {
                m_backgroundWorker.CancelAsync();
                WSSystem.GetSystem().GetEvent().NotifyUpdateAllCategoryNumber(sender, e);
                this.Close();
            }
        }

        /// <summary>
        /// Builds the list once the window is loaded, and only when a system and a project exist.
        /// The title becomes the localized caption, a colon and the label's name.
        /// </summary>
        void CategorySettingDialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (WSSystem.GetSystem() != null)
            {
                if (WSSystem.GetSystem().GetCurrProject() != null)
                {
                    this.Title = WSSystem.GetSystem().GetUIString("WSAUTILITYUI.mlg", (ushort)MLG_WSAUTILITYUI.strID.PP_CATEGORY_MANAGEMENT);
                    // Set before the tree is fetched; DoWork also relies on it when saving.
                    m_LabelID = WSSystem.GetSystem().GetGlobalObj().CardCollection.GetCurrentLabel();
                    string title = WSSystem.GetSystem().GetDisplayCard().LabelName(m_LabelID);
                    this.Title += ":" + title;
                    Guid PDBID = WSSystem.GetSystem().GetCurrProject().DBID;

                    WSResult theResult = WSSystem.GetSystem().GetDB().GetDBTree(PDBID, (int)m_LabelID, ref this.m_ContactTree);
                    List<WSCard> theCards = WSSystem.GetSystem().GetGlobalObj().CardCollection.GetSelectCards();

                    // Ends up as the first category of the first card when every selected card
                    // that has categories starts with that same one, and empty otherwise. It
                    // decides which item is shown as primary. Cards [A,B], [A] and [A,C] give A;
                    // adding a card [B] gives an empty string. A card with no categories leaves it
                    // unchanged.
                    string PrivCategory = "";

                    int i = 0;
                    foreach (WSCard card in theCards)
                    {
                        if (i == 0)
                        {
                            if(card.Category.Count > 0)
                                PrivCategory = card.Category[0].ID;
                        }
                        for (int j = 0; j < card.Category.Count; j++)
                        {
                            if (j == 0)
                            {
                                if (PrivCategory != card.Category[j].ID)
                                {
                                    PrivCategory = "";
                                }
                            }
                            // Every category of every selected card is counted; the three cards
                            // above give A 3, B 1 and C 1. When the dictionary is still empty the
                            // ID is added directly.
                            if (m_DTCategory.Count > 0)
                            {
                                if (m_DTCategory.ContainsKey(card.Category[j].ID))
                                    m_DTCategory[card.Category[j].ID]++;
                                else
                                    m_DTCategory.Add(card.Category[j].ID, 1);
                            }
                            else
                            {
                                m_DTCategory.Add(card.Category[j].ID, 1);
                            }
                        }
                        i++;
                    }

                    if (theResult.Success)
                    {
                        if (this.m_ContactTree != null)
                        {
                            if (this.m_ContactTree.Nodes.Count > 0)
                            {
                                // Only children of root nodes become items, and the recycle and
                                // unfiled categories are left out. A node's Text is shown and its
                                // Name is used as the category ID.
                                foreach (System.Windows.Forms.TreeNode rootNode in this.m_ContactTree.Nodes)
                                {
                                    if (WCSpecCategory.IsRoot(rootNode.Name))
                                    {
                                        foreach (System.Windows.Forms.TreeNode categoryNode in rootNode.Nodes)
                                        {
                                            if (!WCSpecCategory.IsRecycle(categoryNode.Name) && !WCSpecCategory.IsUnFiled(categoryNode.Name))
                                            {
                                                WSThreeStateCheckBox aCheckBox = new WSThreeStateCheckBox();
                                                aCheckBox.theCheck.Content = categoryNode.Text;
                                                aCheckBox.CategoryID = categoryNode.Name;

                                                if (m_DTCategory.ContainsKey(categoryNode.Name))
                                                {
                                                    if (m_DTCategory[categoryNode.Name] > 0)
                                                    {
                                                        // A category carried by every selected card is
                                                        // checked, and if it equals PrivCategory it is
                                                        // coloured blue and marked primary. A category
                                                        // carried by only some cards is indeterminate, with
                                                        // three-state enabled. With the three cards above, A
                                                        // is checked and primary while B and C are
                                                        // indeterminate. The inner theCheck and the outer
                                                        // IsChecked read by DoWork are set together.
                                                        if (m_DTCategory[categoryNode.Name] == theCards.Count)
                                                        {
                                                            // Set primary
                                                            if (PrivCategory.Length > 0)
                                                            {
                                                                if (PrivCategory == aCheckBox.CategoryID)
                                                                {
                                                                    SolidColorBrush aBrush = new SolidColorBrush();
                                                                    aBrush.Color = Color.FromRgb(0, 0, 255);
                                                                    aCheckBox.theCheck.Foreground = aBrush;
                                                                    aCheckBox.bPrimary = true;
                                                                }
                                                            }
                                                            aCheckBox.theCheck.IsThreeState = false;
                                                            aCheckBox.theCheck.IsChecked = true;
                                                            aCheckBox.IsChecked = true;
                                                        }
                                                        else
                                                        {
                                                            aCheckBox.theCheck.IsThreeState = true;
                                                            aCheckBox.theCheck.IsChecked = null;
                                                            aCheckBox.IsChecked = null;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        aCheckBox.theCheck.IsThreeState = false;
                                                        aCheckBox.theCheck.IsChecked = false;
                                                        aCheckBox.IsChecked = false;
                                                    }

                                                    aCheckBox.CheckNum = m_DTCategory[categoryNode.Name];
                                                }
                                                else
                                                {
                                                    aCheckBox.theCheck.IsThreeState = false;
                                                    aCheckBox.theCheck.IsChecked = false;
                                                    aCheckBox.IsChecked = false;
                                                    aCheckBox.CheckNum = 0;
                                                }
                                                
                                                aCheckBox.OnCmdClick += new WSThreeStateCheckBox.EventClick(aCheckBox_OnCmdClick);

                                                
                                                if (!this.CategoryTabControl.ContactListBox.Items.Contains(aCheckBox))
                                                    this.CategoryTabControl.ContactListBox.Items.Add(aCheckBox);
                                                // The snapshot that DoWork compares the final list
                                                // against.
                                                this.m_vCategory.Add(new WSCategory(categoryNode.Text, categoryNode.Name));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    this.CategoryTabControl.ContactListBox.Focus();
                }
            }
        }

        /// <summary>
        /// Raised when an item's check is clicked. It selects the list item with the sender's
        /// CategoryID and copies the inner check state to the outer IsChecked that DoWork reads.
        /// Unchecking also clears the primary flag and the blue colour.
        /// </summary>
        void aCheckBox_OnCmdClick(object sender, EventArgs e)
        {
            if (sender is WSThreeStateCheckBox)
            {
                WSThreeStateCheckBox aCheck = (WSThreeStateCheckBox)sender;
                
                foreach (Object obj in this.CategoryTabControl.ContactListBox.Items)
                {
                    WSThreeStateCheckBox aCheckBox = (WSThreeStateCheckBox)obj;
                    if (aCheckBox.CategoryID == aCheck.CategoryID)
                    {
                        this.CategoryTabControl.ContactListBox.SelectedItem = aCheckBox;
                        break;
                    }
                }

                if (aCheck.theCheck.IsChecked == false)
                {
                    SolidColorBrush aBrush = new SolidColorBrush();
                    aBrush.Color = Color.FromRgb(0, 0, 0);
                    aCheck.theCheck.Foreground = aBrush;
                    aCheck.bPrimary = false;

                    aCheck.IsChecked = false;
                }
                else if (aCheck.theCheck.IsChecked == true)
                {
                    aCheck.IsChecked = true;
                }
                else
                {
                    aCheck.IsChecked = null;
                }
            }
        }
    }
}
