namespace Editor.Properties {
    
    // Mono's settings provider writes a value still at its default as an empty one, which reads
    // back as empty; marking every value as set before a save keeps them all in the file.
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsPropertyValue v in this.PropertyValues) {
                v.PropertyValue = v.PropertyValue;
            }
        }
    }
}
