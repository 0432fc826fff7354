/*
 * Holds the fields of an activation request as strings that the setters fill and the getters read
 * back. Every field is static, so all instances share one set of values, and a value set through
 * one instance is returned by every other.
 */
namespace belberia {
#pragma warning disable CS1591
    public class ActivationRequestContainer {
        static string nameSurname = "";
        static string company = "";
        static string applicazione = "";
        static string costruttore = "";
        static string pn = "";
        static string sn = "";
        static string email = "";
        static string windowsVer = "";

      /// <summary>
      /// This setter and the four after it remove every single quote, so "O'Brien" is stored as
      /// "OBrien"; a null argument throws when Replace is called on it.
      /// </summary>
      public void SetName(string str) {nameSurname =  str.Replace("'", "");}
      public void SetCompany(string str) {company =  str.Replace("'", "");}
      public void SetApplicazione(string str) {applicazione =  str.Replace("'", "");}
      public void SetCostruttore(string str) {costruttore =  str.Replace("'", "");}
      public void SetPN(string str) {pn =  str.Replace("'", "");}
      public void SetSN(string str) {sn =  str.Replace("'", "");}
      /// <summary>
      /// Email and Windows version are stored unchanged, with any quotes kept.
      /// </summary>
      public void SetEmail(string str) {email =  str;}
      public void SetWindowsVer(string str) {windowsVer =  str;}
      #pragma warning restore CS1591
      public string GetName() {return (nameSurname);}
      public string GetCompany() {return (company);}
      public string GetApplicazione() {return (applicazione);}
      public string GetCostruttore() {return (costruttore);}
      public string GetPN() {return (pn);}
      public string GetSN() {return (sn);}
      public string GetEmail() {return (email);}
      public string GetWindowsVer() {return (windowsVer);}
    }  //  End of 'ActivationRequestContainer' class
}  //  belberia namespace completed
