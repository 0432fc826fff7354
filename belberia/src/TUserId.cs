namespace belberia {
  using System.Windows.Forms;
  /// <summary>Defines the class to host information about the app user</summary>
  public class tUserId {
      /// <summary>Define the PIN number</summary>
      public int IdCode;
      /// <summary>Define the first name</summary>
      public string FirstName;
      /// <summary>Define the family name</summary>
      public string FamilyName;
      /// <summary>Define the company name</summary>
      public string Company;
      #pragma warning restore CS1591
    }  //  End of 'tUserId' class
}  //  belberia namespace completed
