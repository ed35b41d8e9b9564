using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Common.Settings
{
    /// <summary>
    /// SettingsPage base class
    /// Encapsulates the group of settings (config) for something that can be presented in SettingsPanel.
    /// Implements widely implemented event sources PropertyChanged.
    /// Extended with SettingChanged event source. This event source does not require the setters to run each time, and has some bonus arguments.
    /// </summary>
    [DefaultEvent(nameof(SettingChanged))]
    public abstract class SettingsPage : INotifyPropertyChanged
    {
        /// <summary>
        /// Used for SettingsDisplay grouping by derived classes.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlIgnore]
        public abstract string SettingsDefaultGroupName { get; }

        /// <summary>
        /// Used for SettingsDisplay item names by derived classes.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlIgnore]
        public abstract string SettingsDefaultDisplayName { get; }

        /// <summary>
        /// Unique Identifier for this instance of the settings group.
        /// Used to recall the settings from disk, and redisplay them on request.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute]
        public string SettingsID { get; set; } = string.Empty;

        /// <summary>
        /// Create a new SettingsPage.
        /// Initializes the internal memory of what name and group name to use.
        /// </summary>
        public SettingsPage()
        {
            // The type name is the default id; RequestSettingsPage overwrites it with the
            // requested id.
            SettingsID = GetType().Name;
        }

        /// <summary>
        /// All settings have changed.
        /// This trigger is used when a SettingsPage needs to preform Initialization for settings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A single setting has changed
        /// This trigger is used to watch for a single setting.
        /// </summary>
        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        /// <summary>
        /// Register for PropertyChanged when a specific setting is changed.
        /// </summary>
        /// <param name="SettingName"></param>
        protected void OnPropertyChanged(string SettingName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(SettingName));
        }

        /// <summary>
        /// Register for SettingChanged. This event includes additional information about the setting.
        /// </summary>
        /// <param name="SettingName"></param>
        /// <param name="OldValue"></param>
        /// <param name="NewValue"></param>
        protected void OnSettingChanged(string SettingName, object OldValue, object NewValue, bool ManualTrigger)
        {
            // ManualTrigger lets listeners tell a resync apart from a real edit, for example to
            // skip saving.
            SettingChanged?.Invoke(this, new SettingChangedEventArgs { SettingName = SettingName, NewValue = NewValue, OldValue = OldValue, ManualTrigger = ManualTrigger });
        }

        /// <summary>
        /// Only trigger events if setting value has really changed.
        /// This prevents redundant save cycles and UI draws.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyValue"></param>
        /// <param name="newValue"></param>
        /// <param name="SettingName"></param>
        protected void UpdateSetting<T>(ref T propertyValue, T newValue, [CallerMemberName] string SettingName = "")
        {
            // Equals is the static object.Equals, so value types are boxed and two nulls count as
            // equal, which raises no events.
            if (Equals(propertyValue, newValue))
            {
                return;
            }
            // The backing field is updated before either event fires, so handlers reading the
            // property already see the new value.
            T oldValue = propertyValue; propertyValue = newValue;
            // PropertyChanged fires before SettingChanged; a listener on SettingChanged that saves
            // to disk runs last.
            OnPropertyChanged(SettingName);
            OnSettingChanged(SettingName, oldValue, propertyValue, false);
        }

        /// <summary>
        /// Manually trigger SettingChanged events for a particular named setting property.
        /// </summary>
        /// <param name="SettingName"></param>
        /// <param name="OnlyIfDifferent">Don't trigger if the setting has a default value and it's value is equal to the default value.</param>
        public void ManuallyTriggerSettingChanged(string SettingName, bool OnlyIfDifferent)
        {
            PropertyInfo prop = GetType().GetProperty(SettingName);
            if (prop == null)
            {
                return;
            }

            if (!prop.CanWrite || !prop.CanRead)
            {
                return;
            }

            // Without a DefaultValueAttribute the old value is null, so OnlyIfDifferent only skips
            // properties whose current value is also null.
            object OldValue = prop.GetCustomAttributes(true).OfType<DefaultValueAttribute>().FirstOrDefault()?.Value ?? null;
            object NewValue = prop.GetValue(this);
            // When the value equals its declared default, nothing fires.
            if (OnlyIfDifferent && Equals(OldValue, NewValue))
            {
                return;
            }

            OnSettingChanged(SettingName, OldValue, NewValue, true);
        }

        /// <summary>
        /// Bindings made by BindSetting, refreshed by RefreshBindings.
        /// </summary>
        private readonly List<Binding> _bindings = new List<Binding>();

        /// <summary>
        /// Binds a control property to a setting, so the control follows the setting. A tool strip
        /// item writes its changes back at once; a control writes back only when validated, since
        /// its Visible turns false whenever a parent hides.
        /// </summary>
        public void BindSetting(IBindableComponent control, string controlProperty, string settingName)
        {
            if (_bindings.Count == 0)
            {
                SettingChanged += RefreshBindings;
            }
            _bindings.Add(control.DataBindings.Add(controlProperty, this, settingName, false,
                control is Control ? DataSourceUpdateMode.OnValidation : DataSourceUpdateMode.OnPropertyChanged));
        }

        public void UnbindSetting(IBindableComponent control, string controlProperty, string settingName)
        {
            Binding binding = _bindings.FirstOrDefault(x => x.BindableComponent == control && x.PropertyName == controlProperty
                && x.BindingMemberInfo.BindingField == settingName);
            if (binding != null)
            {
                control.DataBindings.Remove(binding);
                _bindings.Remove(binding);
            }
        }

        /// <summary>
        /// Not every data binding follows PropertyChanged (mono's does not), so bound controls are
        /// refreshed from each change here.
        /// </summary>
        private void RefreshBindings(object sender, SettingChangedEventArgs e)
        {
            foreach (Binding binding in _bindings.Where(x => x.BindingMemberInfo.BindingField == e.SettingName))
            {
                binding.ReadValue();
            }
        }

        /// <summary>
        /// Reads a setting by name; false when there is no such property or it is not a T.
        /// </summary>
        public bool GetSetting<T>(string SettingName, out T value)
        {
            if (GetType().GetProperty(SettingName)?.GetValue(this) is T v)
            {
                value = v;
                return true;
            }
            value = default;
            return false;
        }

        /// <summary>
        /// Writes a setting by name through its setter, so the change events fire as usual.
        /// </summary>
        public void SetSetting<T>(string SettingName, T value)
        {
            GetType().GetProperty(SettingName)?.SetValue(this, value);
        }

        /// <summary>
        /// As in ManuallyTriggerSettingChanged, a property without a DefaultValueAttribute has a
        /// null default. An unknown name counts as default.
        /// </summary>
        public bool CheckSettingIsDefault(string SettingName)
        {
            PropertyInfo prop = GetType().GetProperty(SettingName);
            return prop == null || Equals(GetDefaultValue(prop)?.Value, prop.GetValue(this));
        }

        /// <summary>
        /// Settings without a DefaultValueAttribute are left as they are.
        /// </summary>
        public void ResetSettingToDefault(string SettingName)
        {
            PropertyInfo prop = GetType().GetProperty(SettingName);
            DefaultValueAttribute defaultValue = prop == null ? null : GetDefaultValue(prop);
            if (defaultValue != null)
            {
                prop.SetValue(this, defaultValue.Value);
            }
        }

        private static DefaultValueAttribute GetDefaultValue(PropertyInfo prop) => prop.GetCustomAttributes(true).OfType<DefaultValueAttribute>().FirstOrDefault();

        /// <summary>
        /// Manually trigger SettingsChanged events for all setting properties.
        /// </summary>
        /// <param name="OnlyIfDifferent">Don't trigger if the setting has a default value and it's value is equal to the default value.</param>
        public void ManuallyTriggerSettingChanged(bool OnlyIfDifferent)
        {
            PropertyInfo[] props = GetType().GetProperties();
            if (props == null)
            {
                return;
            }

            foreach (PropertyInfo prop in props)
            {
                // Read-only properties such as the abstract display names are skipped, so only
                // writable settings are reported.
                if (prop.CanWrite && prop.CanRead)
                {
                    ManuallyTriggerSettingChanged(prop.Name, OnlyIfDifferent);
                }
            }
        }
    }
}
