// Plain stand-in for Silverlight's controls (System.Windows.Controls and its Primitives, including
// the SDK's ChildWindow, Label and SaveFileDialog) so the project's code runs on .NET: no rendering,
// layout, templates or data-binding engine. Controls keep their values and raise their events
// when code (or a test acting as the user) changes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList AddedItems { get; private set; }

        public IList RemovedItems { get; private set; }
    }

    public enum SelectionMode
    {
        Single = 0,
        Multiple = 1,
        Extended = 2,
    }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public sealed class UIElementCollection : Collection<UIElement>
    {
    }

    public abstract class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; } = new UIElementCollection();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public sealed class ScrollViewer : ContentControl
    {
    }

    public class Label : ContentControl
    {
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";

        public bool IsReadOnly { get; set; }
    }

    public class Button : ButtonBase
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        // A click checks a radio button; it never unchecks it.
        protected override void OnToggle()
        {
            IsChecked = true;
        }
    }

    // The items of an ItemsControl: added to by code, or a read-only copy of ItemsSource.
    public sealed class ItemCollection : Collection<object>
    {
        private bool fromSource;

        internal ItemCollection()
        {
        }

        internal void Refresh(IEnumerable source)
        {
            fromSource = source != null;
            Items.Clear();
            if (source != null)
            {
                foreach (object item in source) Items.Add(item);
            }
        }

        protected override void InsertItem(int index, object item)
        {
            CheckWritable();
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, object item)
        {
            CheckWritable();
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            CheckWritable();
            base.ClearItems();
        }

        private void CheckWritable()
        {
            if (fromSource) throw new InvalidOperationException("Operation not supported while ItemsSource is in use.");
        }
    }

    public class ItemsControl : Control
    {
        private IEnumerable itemsSource;

        public ItemCollection Items { get; } = new ItemCollection();

        public string DisplayMemberPath { get; set; }

        // Items follows ItemsSource (and its later changes when it notifies them).
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (value != null && itemsSource == null && Items.Count > 0)
                    throw new InvalidOperationException("Items collection must be empty before using ItemsSource.");
                if (itemsSource is INotifyCollectionChanged before) before.CollectionChanged -= OnSourceChanged;
                itemsSource = value;
                if (value is INotifyCollectionChanged now) now.CollectionChanged += OnSourceChanged;
                Items.Refresh(value);
                OnItemsSourceItemsChanged();
            }
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Items.Refresh(itemsSource);
            OnItemsSourceItemsChanged();
        }

        internal virtual void OnItemsSourceItemsChanged()
        {
        }
    }

    public class ListBox : Selector
    {
        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private List<object> lastSelected = new List<object>();
        private bool syncing;

        public ListBox()
        {
            selectedItems.CollectionChanged += OnSelectedItemsChanged;
        }

        // Adding to or removing from SelectedItems selects or deselects, as a user's multi-select
        // does: SelectedItem follows (the first selected) and SelectionChanged is raised.
        public IList SelectedItems
        {
            get { return selectedItems; }
        }

        public SelectionMode SelectionMode { get; set; }

        internal override void ChangeSelectedItem(object value)
        {
            syncing = true;
            try
            {
                selectedItems.Clear();
                if (value != null) selectedItems.Add(value);
            }
            finally
            {
                syncing = false;
            }
            StoreSelectedItem(value);
            RaiseSelectionDiff();
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncing) return;
            StoreSelectedItem(selectedItems.Count > 0 ? selectedItems[0] : null);
            RaiseSelectionDiff();
        }

        private void RaiseSelectionDiff()
        {
            List<object> now = selectedItems.ToList();
            object[] removed = lastSelected.Where(i => !now.Contains(i)).ToArray();
            object[] added = now.Where(i => !lastSelected.Contains(i)).ToArray();
            lastSelected = now;
            if (removed.Length > 0 || added.Length > 0) RaiseSelectionChanged(removed, added);
        }

        internal override void OnItemsSourceItemsChanged()
        {
            object[] gone = selectedItems.Where(i => !Items.Contains(i)).ToArray();
            foreach (object item in gone) selectedItems.Remove(item);
            base.OnItemsSourceItemsChanged();
        }
    }

    public class ComboBox : Selector
    {
    }

    // The SDK's modal window. Show() opens it (listed in OpenWindows), Close() or setting
    // DialogResult closes it and raises Closed, as in Silverlight.
    public class ChildWindow : ContentControl
    {
        private static readonly List<ChildWindow> openWindows = new List<ChildWindow>();
        private bool? dialogResult;

        // Windows the application has shown and not yet closed, oldest first (a copy).
        public static ChildWindow[] OpenWindows
        {
            get { lock (openWindows) return openWindows.ToArray(); }
        }

        public object Title { get; set; }

        public bool IsOpen { get; private set; }

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                if (dialogResult == value) return;
                dialogResult = value;
                Close();
            }
        }

        public event EventHandler Closed;

        public void Show()
        {
            if (IsOpen) return;
            IsOpen = true;
            lock (openWindows) openWindows.Add(this);
        }

        public void Close()
        {
            if (!IsOpen) return;
            IsOpen = false;
            lock (openWindows) openWindows.Remove(this);
            if (!dialogResult.HasValue) dialogResult = false;
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }

    // The save dialog: the user picks the file the host named in FileToPick, or cancels when the
    // host named none.
    public sealed class SaveFileDialog
    {
        private string pickedFile;

        // For the host: full path of the file the user picks in the next dialogs; null = cancel.
        public static string FileToPick { get; set; }

        public string DefaultFileName { get; set; }

        public string Filter { get; set; }

        public int FilterIndex { get; set; }

        public string DefaultExt { get; set; }

        public bool? ShowDialog()
        {
            pickedFile = string.IsNullOrEmpty(FileToPick) ? null : FileToPick;
            return pickedFile != null;
        }

        // Creates (or overwrites) the picked file.
        public Stream OpenFile()
        {
            if (pickedFile == null) throw new InvalidOperationException("No file was selected.");
            return new FileStream(pickedFile, FileMode.Create, FileAccess.ReadWrite);
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public abstract class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        // For the host and tests: what a user's click does. Nothing when disabled.
        public void RaiseClick()
        {
            if (IsEnabled) OnClick();
        }

        protected virtual void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            ICommand command = Command;
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
        }
    }

    public class ToggleButton : ButtonBase
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        // Setting a new value raises Checked (true) or Unchecked (false).
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value == true) Checked?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
                else if (value == false) Unchecked?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            }
        }

        protected override void OnClick()
        {
            OnToggle();
            base.OnClick();
        }

        protected virtual void OnToggle()
        {
            IsChecked = IsChecked != true;
        }
    }

    public abstract class Selector : ItemsControl
    {
        private object selectedItem;

        public event SelectionChangedEventHandler SelectionChanged;

        // Setting a new value raises SelectionChanged.
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(selectedItem, value)) return;
                ChangeSelectedItem(value);
            }
        }

        internal virtual void ChangeSelectedItem(object value)
        {
            object old = selectedItem;
            selectedItem = value;
            RaiseSelectionChanged(old == null ? new object[0] : new[] { old }, value == null ? new object[0] : new[] { value });
        }

        internal void StoreSelectedItem(object value)
        {
            selectedItem = value;
        }

        internal void RaiseSelectionChanged(IList removed, IList added)
        {
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(removed, added) { OriginalSource = this });
        }

        // A new ItemsSource (or a change in it) drops a selected item that is no longer there.
        internal override void OnItemsSourceItemsChanged()
        {
            base.OnItemsSourceItemsChanged();
            if (selectedItem != null && !Items.Contains(selectedItem)) SelectedItem = null;
        }
    }
}
