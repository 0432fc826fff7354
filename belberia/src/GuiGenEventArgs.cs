/*
 * Carries event data in public fields with no logic, so handlers read whatever the raising code
 * assigned, and fields left unset keep their default values.
 */
namespace belberia {
  using System;
  using System.Windows.Forms;
  using GrantedProperties;

  public class GuiGenEventArgs : EventArgs {
      #pragma warning disable CS1591
      public string source;
      public tTipoSource tipo;
      public tDvjLevel hideLevel;
      public tTablesDim tables;
      public bool opaca;
      public string target;
      public bool identity;
      public bool sendDefaultsEnable;
      #pragma warning restore CS1591
      };

}  //  belberia namespace completed
