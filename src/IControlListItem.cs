namespace LorroTra {
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


/// <summary>
/// Pozycja listy komponentów typu IControl
/// </summary>
[LicenseProvider(typeof(Protection.LicenseProvider))]
public class IControlListItem {
   /// <summary>
   /// No checks are made; the control and the name may both be null.
   /// </summary>
   IControl mcontrol = null;
   /// <summary>
   /// Kontrolka
   /// </summary>
   public IControl Control {
      get { return mcontrol; }
      set { mcontrol = value; }
   }

   string mname = null;
   /// <summary>
   /// Nazwa
   /// </summary>
   public string Name { 
      get { return mname; }
      set { mname = value; }
   }

   static IControlListItem() {
      LicenseManager.Validate(typeof(IControlListItem));
   }

   /// <summary>
   /// Konstruktor
   /// </summary>
   /// <param name="control">Kontrolka</param>
   /// <param name="name">Nazwa</param>
   public IControlListItem(IControl control, string name) {
      Control = control;
      Name    = name;
   }

   /// <summary>
   /// Zwraca nazwę pozycji
   /// </summary>
   public override string ToString() {
      return Name;
   }
}
}
