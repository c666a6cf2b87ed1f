using System.Windows;

namespace LorroTra
{
    //==========================================
    /// <summary>
    /// Summary description for SelectPostcardElementInDesignerEventArgs.
    /// </summary>
    public class SelectPostcardElementInDesignerEventArgs : RoutedEventArgs
    {
        //-----------------------------------------
        PostcardElement element = PostcardElement.None;
        //-----------------------------------------
        public PostcardElement Element
        {
            get { return element; }
            set { element = value; }
        }
        //-----------------------------------------
        public SelectPostcardElementInDesignerEventArgs(PostcardElement element)
        {
            this.element = element;
        }
        //-----------------------------------------
    }
    //==========================================
}
