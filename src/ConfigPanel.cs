/*
 * Base class for settings panels that bubble two routed events to their ancestors: ModifySettings
 * when a setting is edited, and ShowPanel carrying a ConfigPanelType to ask for another panel.
 * Subclasses load texts, load control values and write values back through three virtual hooks,
 * which do nothing here. CanRaiseModifySettingsEvent gates only the modification event, so
 * subclasses can set it false while they change controls in code.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
    public delegate void ShowPanelEventHandler(object o, ShowPanelEventArgs e);

    public class ConfigPanel : UserControl
    {
        public ConfigPanel()
        {
            // Starts true so edits are reported by default; subclasses set it false only around
            // programmatic changes.
            CanRaiseModifySettingsEvent = true;
        }

        public bool CanRaiseModifySettingsEvent { get; set; }

        // ModifySettings
        public static readonly RoutedEvent ModifySettingsEvent = EventManager.RegisterRoutedEvent("ModifySettings", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ConfigPanel));
        public event RoutedEventHandler ModifySettings { add { AddHandler(ModifySettingsEvent, value); } remove { RemoveHandler(ModifySettingsEvent, value); } }
        /// <summary>
        /// Raises ModifySettings from this panel with this panel as source, so any ancestor handler
        /// sees the edit; while the flag is false it returns without raising.
        /// </summary>
        protected void RaiseModifySettingsEvent()
        {
            // don't raise change of this property to prevent attaching in xaml of this event
            if (!CanRaiseModifySettingsEvent)
                return;

            RoutedEventArgs newEventArgs = new RoutedEventArgs(ConfigPanel.ModifySettingsEvent, this);
            RaiseEvent(newEventArgs);
        }

        // ShowPanel
        public static RoutedEvent ShowPanelEvent = EventManager.RegisterRoutedEvent("ShowPanel", RoutingStrategy.Bubble, typeof(ShowPanelEventHandler), typeof(ConfigPanel));
        public event ShowPanelEventHandler ShowPanel { add { AddHandler(ShowPanelEvent, value); } remove { RemoveHandler(ShowPanelEvent, value); } }
        /// <summary>
        /// The args are built from the panel type alone, so RoutedEvent must be assigned before
        /// RaiseEvent, which WPF rejects for args without a routed event.
        /// </summary>
        protected void RaiseShowPanel(ConfigPanelType type)
        {
            ShowPanelEventArgs newEventArgs = new ShowPanelEventArgs(type);
            newEventArgs.RoutedEvent = ConfigPanel.ShowPanelEvent;

            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Initialize texts of controls
        /// </summary>
        public virtual void InitializeStrings()
        {
        }

        /// <summary>
        /// Fill the controls with data, this must be run when the dictionary is loaded
        /// </summary>
        public virtual void InitializeControls()
        {
        }

        /// <summary>
        /// Hook for copying control values back into settings; the base does nothing.
        /// </summary>
        public virtual void UpdateSettings()
        {
        }
    }
}
