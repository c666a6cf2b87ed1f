namespace LorroTra
{
    public delegate void SelectPostcardElementInDesignerEventHandler(object sender, SelectPostcardElementInDesignerEventArgs e);
}
