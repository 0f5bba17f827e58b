// Plain stand-in for Silverlight's controls (System.Windows.Controls and its Primitives, including
// the SDK's ChildWindow, Label and SaveFileDialog) so the project's code runs on .NET: no rendering,
// layout, templates or data-binding engine. Controls keep their values and raise their events
// when code (or a test acting as the user) changes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
    }

    public class UserControl : Control
    {
    }

    public abstract class Panel : FrameworkElement
    {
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
    }

    public class Button : ButtonBase
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
        // A click checks a radio button; it never unchecks it.
        protected override void OnToggle()
        {
            IsChecked = true;
        }
    }

    // The items that code adds to an ItemsControl.
    public sealed class ItemCollection : Collection<object>
    {
    }

    public class ItemsControl : Control
    {
        public ItemCollection Items { get; } = new ItemCollection();

        public IEnumerable ItemsSource { get; set; }
    }

    public class ListBox : Selector
    {
        // The items a user's multi-select has chosen.
        public IList SelectedItems { get; } = new List<object>();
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
            Click?.Invoke(this, new RoutedEventArgs());
            ICommand command = Command;
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
        }
    }

    public class ToggleButton : ButtonBase
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;

        // Setting true raises Checked.
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value == true) Checked?.Invoke(this, new RoutedEventArgs());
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
                selectedItem = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }
    }
}
