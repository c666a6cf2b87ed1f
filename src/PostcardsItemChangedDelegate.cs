namespace LorroTra
{
    public delegate void PostcardsItemChangedDelegate(PostcardsItemCollection sender, PostcardsItem item);
}
