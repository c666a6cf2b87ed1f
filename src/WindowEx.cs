/*
 * Window base class that raises the bubbling routed event OnFirstTimeShowEve once, after the
 * content is rendered for the first time. The protected is_show_first_time flag is what limits it
 * to one raise.
 */
using System;
using System.Windows;

namespace LorroTra
{
    public class WindowEx : Window
    {
        protected bool is_show_first_time = true;
        
        public static readonly RoutedEvent OnFirstTimeShowEveEvent = EventManager.RegisterRoutedEvent("OnFirstTimeShowEve", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WindowEx));
        public event RoutedEventHandler OnFirstTimeShowEve
        {
            add { AddHandler(WindowEx.OnFirstTimeShowEveEvent, value); }
            remove { RemoveHandler(WindowEx.OnFirstTimeShowEveEvent, value); }
        }

        void RaiseShowFirstTimeEve()
        {
            RoutedEventArgs evt = new RoutedEventArgs(WindowEx.OnFirstTimeShowEveEvent, this);
            RaiseEvent(evt);
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // The flag is cleared before raising, so a handler that causes another render does not
            // raise the event again.
            if (this.is_show_first_time == true)
            {
                this.is_show_first_time = false;
                this.RaiseShowFirstTimeEve();
            }
        }
    }
}
