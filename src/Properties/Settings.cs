using System.Configuration;

namespace Easy_Convert.Properties
{
    /// <summary>
    /// The user's settings, which SaveSettings writes and LoadSettings reads back by name.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// MetroColorStyle.Teal.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public byte ForeColor
        {
            get { return (byte)this["ForeColor"]; }
            set { this["ForeColor"] = value; }
        }

        /// <summary>
        /// VideoSize.Original.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int VideoSize
        {
            get { return (int)this["VideoSize"]; }
            set { this["VideoSize"] = value; }
        }

        /// <summary>
        /// Speed.Medium.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public byte Speed
        {
            get { return (byte)this["Speed"]; }
            set { this["Speed"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OutputDirLast
        {
            get { return (string)this["OutputDirLast"]; }
            set { this["OutputDirLast"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Alower
        {
            get { return (bool)this["Alower"]; }
            set { this["Alower"] = value; }
        }

        /// <summary>
        /// AudioQuality.Normal.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int AudioQuality
        {
            get { return (int)this["AudioQuality"]; }
            set { this["AudioQuality"] = value; }
        }
    }
}
