/*
 * A named shopping list that raises PropertyChanged for its name and two UI flags, and keeps open
 * and completed entries in two observable collections. The constructor hooks both collections, so
 * any add, remove, move or replace of an entry calls SaveShoppingListEntry. That method resolves
 * the shopping list service from the Ioc container and has it persist the whole collection of
 * lists. Replacing Entries or CompletedEntries later raises no notification and leaves the new
 * collection unhooked.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace renbetro.Services.ShoppingList.Models
{
    public class ShoppingListModel : INotifyPropertyChanged
    {
        private string _name;

        private bool _isLastItem;

        private bool _isSelected;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }


        /// <summary>
        /// Gets or sets the shopping list entries
        /// </summary>
        /// <value>The entries</value>
        public ObservableCollection<ShoppingListEntry> Entries { get; set; }

        /// <summary>
        /// Gets or sets the list of completed entries
        /// </summary>
        /// <value>The list of completed entries</value>
        public ObservableCollection<ShoppingListEntry> CompletedEntries { get; set; }

        public bool IsLastItem
        {
            get { return _isLastItem; }
            set { SetProperty(ref _isLastItem, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigns and notifies every time, even when the new value equals the stored one.
        /// </summary>
        protected void SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] String propertyName = null)
        {
            storage = value;
            RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = null)
        {
            // Does nothing when no handler is attached or no property name was supplied.
            if (propertyName != null && PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public ShoppingListModel(string name,
            ObservableCollection<ShoppingListEntry> entries,
            ObservableCollection<ShoppingListEntry> completedEntries,
            bool isLastItem = false)
        {
            string tag = $"{this}.ctor";
            try
            {
                Name = name;
                Entries = entries;
                CompletedEntries = completedEntries;
                IsLastItem = isLastItem;

                // The hooks go on the passed instances, so a null collection throws here and the
                // catch tracks it, leaving the model unhooked.
                Entries.CollectionChanged += SaveShoppingListEntry;
                CompletedEntries.CollectionChanged += SaveShoppingListEntry;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public void SaveShoppingListEntry(object sender, EventArgs e)
        {
            // The service is looked up on each change rather than stored; its save ignores sender
            // and args and writes every list.
            Ioc.Default.GetService<IShoppingListService>().SaveShoppingListCollection(sender, e);
        }
    }
}
