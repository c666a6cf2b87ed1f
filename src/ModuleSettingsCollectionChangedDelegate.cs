namespace LorroTra
{
    public delegate void ModuleSettingsCollectionChangedDelegate(ModuleSettingsCollection collection, ModuleSettings module);
}
