using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace BusinessLayers.Collections
{
    /// <summary>
    /// An observable collection that adds or removes many items with a single Reset notification.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// The items are copied first, because they may be a lazy query over this collection.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (var item in items.ToList())
            {
                Items.Add(item);
            }

            FireChange();
        }

        public void Remove(Func<T, bool> predicate)
        {
            CheckReentrancy();
            foreach (var item in Items.Where(predicate).ToList())
            {
                Items.Remove(item);
            }

            FireChange();
        }

        /// <summary>
        /// Tells every listener to read the whole collection again.
        /// </summary>
        public void FireChange()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
