/*
 * Builds a demo window for the WSAUtilityUI controls on top of the host system singleton. It first
 * stores two contact categories and three cards that use them. It then lays out the option pages
 * beside a caption list, with OK, Apply and Default buttons, a card list carrying the card context
 * menu, and a button that opens the category dialog. The option buttons act on whichever page the
 * caption list selects, through shownOption. After the dialog closes, refreshCards rebuilds the
 * card list from a newly fetched category tree.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WCSQLDB;
using WSAUtilityUI;
using WSBKernel;
using WSBSystem;
using WSBUtility;

namespace Example
{
    /// <summary>
    /// Does the host application's part: fills the stand-in, then shows the option pages, the
    /// cards with their context menu, and a button that opens the category dialog.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WPF windows need a single-threaded apartment, so Main must keep this attribute.
        /// </summary>
        [STAThread]
        static void Main()
        {
            WSSystem system = WSSystem.GetSystem();
            // Every database call below uses this project ID.
            Guid dbID = system.GetCurrProject().DBID;

            // Two contact categories.
            WCTreeView tree = null;
            // The tree comes back through the ref argument, and AddCategoryNode below adds to it,
            // so this call must come first.
            system.GetDB().GetDBTree(dbID, (int)WCLabelID.WC_LABEL_CONTACT, ref tree);
            List<string> categoryIDs = new List<string>();
            foreach (string name in new[] { "Customers", "Suppliers" })
            {
                // Each category gets a fresh ID from GetWCID and sits under the special contacts
                // root.
                Category category = new Category(WSUtility.GetWCID(), name);
                category.ParentID = WCSpecCategory.ConvertID2String(WCSpecCate.WC_SPECCATE_CONTACTS);
                category.LabelID = (int)WCLabelID.WC_LABEL_CONTACT;
                tree.AddCategoryNode(category);
                // The IDs keep their order: [0] is Customers and [1] is Suppliers.
                categoryIDs.Add(category.CategoryID);
            }

            // Three cards, the first two selected; the list view shows the first category.
            WSCard[] cards = { new WSCard("Alice Chen"), new WSCard("Bob Lin"), new WSCard("Carol Wu") };
            // Alice ends up in Customers, Bob in both categories, and Carol in Suppliers.
            cards[0].Category.AddCate(categoryIDs[0]);
            cards[1].Category.AddCate(categoryIDs[0]);
            cards[1].Category.AddCate(categoryIDs[1]);
            cards[2].Category.AddCate(categoryIDs[1]);
            for (int i = 0; i < cards.Length; i++)
            {
                // The card's category IDs are written to the database first, then the card joins
                // the shown collection; i < 2 selects Alice and Bob.
                system.GetDB().ModifyCardCategory(dbID, cards[i]);
                system.GetGlobalObj().CardCollection.Add(cards[i], i < 2);
            }
            system.GetGlobalObj().CardCollection.SetCurrent(WCLabelID.WC_LABEL_CONTACT, categoryIDs[0]);

            // The option pages' captions beside the pages, with OK, Apply and Default for the shown
            // page. As in the host's options window, every page stays in the window and is loaded
            // once; only the chosen one is visible.
            WSOption[] options = { new WGeneralOption(null), new WSFieldOption(null), new WSRecogOption(null), new WUserDefineOption(null) };
            ListBox optionList = new ListBox { MinWidth = 120 };
            Grid optionPages = new Grid();
            foreach (WSOption option in options)
            {
                optionList.Items.Add(option.OptionCaption);
                // All pages share the Grid's one cell and overlap, so Visibility alone decides
                // which page shows.
                optionPages.Children.Add(option.OptionUI);
            }
            optionList.SelectionChanged += (sender, e) =>
            {
                // A Ctrl+click clears the choice; the page that was shown stays chosen.
                if (optionList.SelectedIndex < 0)
                {
                    // RemovedItems[0] is the caption that was just cleared. Setting it again
                    // raises this handler once more with a valid index.
                    optionList.SelectedItem = e.RemovedItems[0];
                    return;
                }
                // For example, SelectedIndex 2 makes options[2] visible and collapses the other
                // three pages.
                for (int i = 0; i < options.Length; i++)
                    options[i].OptionUI.Visibility = i == optionList.SelectedIndex ? Visibility.Visible : Visibility.Collapsed;
            };
            // This must follow the handler so that only the first page starts visible. It must
            // also come before any button click, because shownOption indexes with SelectedIndex,
            // which would otherwise be -1.
            optionList.SelectedIndex = 0;
            Func<WSOption> shownOption = () => options[optionList.SelectedIndex];
            DockPanel optionPanel = new DockPanel { Height = 360 };
            // The list docks left, and the page grid, added last, fills the remaining space.
            DockPanel.SetDock(optionList, Dock.Left);
            optionPanel.Children.Add(optionList);
            optionPanel.Children.Add(optionPages);

            Window window = new Window { Title = "WSAUtilityUI", Width = 720, Height = 640 };
            Button okBtn = new Button { Content = "OK", MinWidth = 75 };
            Button applyBtn = new Button { Content = "Apply", MinWidth = 75 };
            Button defaultBtn = new Button { Content = "Default", MinWidth = 75 };
            // Only the shown page's OnOK runs before the window closes.
            okBtn.Click += (sender, e) => { shownOption().OnOK(); window.Close(); };
            applyBtn.Click += (sender, e) => shownOption().OnApply();
            defaultBtn.Click += (sender, e) => shownOption().OnDefault();
            StackPanel optionButtons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            optionButtons.Children.Add(okBtn);
            optionButtons.Children.Add(applyBtn);
            optionButtons.Children.Add(defaultBtn);

            // The cards, each with its name and its category names, under the card context menu.
            ListBox cardList = new ListBox { ContextMenu = new WSContextMenu(), Height = 120 };
            // The tree is fetched again on each call, so category changes made in the dialog show
            // up.
            Action refreshCards = () =>
            {
                WCTreeView currentTree = null;
                system.GetDB().GetDBTree(dbID, (int)WCLabelID.WC_LABEL_CONTACT, ref currentTree);
                cardList.Items.Clear();
                foreach (WSCard card in cards)
                {
                    List<string> names = new List<string>();
                    for (int i = 0; i < card.Category.Count; i++)
                    {
                        // Find with true searches nested nodes for a node whose Name equals the
                        // ID. An ID with no node is shown as the raw ID.
                        System.Windows.Forms.TreeNode[] nodes = currentTree.Nodes.Find(card.Category[i].ID, true);
                        names.Add(nodes.Length > 0 ? nodes[0].Text : card.Category[i].ID);
                    }
                    // For example, Bob's line reads "Bob Lin: Customers, Suppliers".
                    cardList.Items.Add(card.Name + ": " + string.Join(", ", names));
                }
            };
            refreshCards();

            Button categoryBtn = new Button { Content = "Categories of the selected cards", HorizontalAlignment = HorizontalAlignment.Left };
            categoryBtn.Click += (sender, e) =>
            {
                // ShowDialog blocks until the dialog closes, so the refresh that follows sees its
                // changes.
                new CategorySettingDialog().ShowDialog();
                refreshCards();
            };

            StackPanel content = new StackPanel();
            content.Children.Add(optionPanel);
            content.Children.Add(optionButtons);
            content.Children.Add(cardList);
            content.Children.Add(categoryBtn);
            window.Content = content;
            // Run starts the WPF message loop and returns when the window closes.
            new Application().Run(window);
        }
    }
}
