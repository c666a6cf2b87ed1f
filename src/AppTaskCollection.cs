/*
 * Keeps an observable list of AppTask items and raises AppTaskChangedEvent whenever any contained
 * task reports a property change. InsertItem and RemoveItem attach and detach the collection's
 * handler on each item, so the items Add and Remove route through are the ones watched. Read
 * appends the items of a list, passing each through X.Json.Clone first, and ToList builds a new
 * list from the current items in the same way.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LorroTra
{
    public class AppTaskCollection : ObservableCollection<AppTask>
    {
        /// <summary>
        /// Backing delegate for AppTaskChangedEvent, updated only through the compare-and-swap
        /// loops in the accessors below.
        /// </summary>
        private AppTaskChangedDelegate AppTaskChanged;
        public event AppTaskChangedDelegate AppTaskChangedEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                AppTaskChangedDelegate __tmp = AppTaskChanged;

                AppTaskChangedDelegate __rhs;
                // Retry loop: the combined delegate is stored only if the field still holds the
                // value it was built from; otherwise the newer value is taken and combined again.
                do
                {
                    __rhs = __tmp;
                    AppTaskChangedDelegate combined = (AppTaskChangedDelegate)System.Delegate.Combine(__rhs, value);
                    __tmp = System.Threading.Interlocked.CompareExchange(ref AppTaskChanged, combined, __rhs);

                } while ((object)__tmp != (object)__rhs);

            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                AppTaskChangedDelegate __tmp = AppTaskChanged;

                AppTaskChangedDelegate __rhs;
                // Same retry pattern as add, using Delegate.Remove, so a removal is retried rather
                // than overwriting a concurrent subscription.
                do
                {
                    __rhs = __tmp;
                    AppTaskChangedDelegate remaining = (AppTaskChangedDelegate)System.Delegate.Remove(__rhs, value);
                    __tmp = System.Threading.Interlocked.CompareExchange(ref AppTaskChanged, remaining, __rhs);

                } while ((object)__tmp != (object)__rhs);

            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Read(List<AppTask> list)
        {
            // A null list adds nothing, and existing items are kept, so this appends rather than
            // replaces.
            if (list != null)
            {
                foreach (AppTask app in list) this.Add(X.Json.Clone(app));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<AppTask> ToList()
        {
            List<AppTask> list = new List<AppTask>();
            foreach (AppTask t in this) list.Add(X.Json.Clone(t));
            return list;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InsertItem(int index, AppTask item)
        {
            // Subscribing after the base insert means an exception from the base call leaves no
            // handler attached.
            base.InsertItem(index, item);
            item.PropertyChanged += new PropertyChangedEventHandler(OnAppTaskChanged);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void RemoveItem(int index)
        {
            // Unsubscribes before the base removal, while this[index] still refers to the item; a
            // new delegate for the same method and target matches the one added in InsertItem.
            this[index].PropertyChanged -= new PropertyChangedEventHandler(OnAppTaskChanged);
            base.RemoveItem(index);
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAppTaskChanged(object sender, PropertyChangedEventArgs e)
        {
            // The collection becomes the sender, and the task is sender cast with as, which gives
            // null if a non-AppTask object raised the change.
            if (AppTaskChanged != null)
                AppTaskChanged(this, sender as AppTask);
        }

    }
}
