namespace LorroTra
{
    public delegate void ModuleListItemChangedDelegate(ModuleListItemCollection sender, ModuleListItem item);
}
