/*
 * Builds folder and file paths for the application from a few base folders and a set of stored
 * names, and keeps some session values such as the last user name and a phone number with its
 * description. SetCompositeName stores a value under a tNames selector. GetCompositeName and
 * GetPath1 join stored values with the instance's genPath or CostantData.HomePath into a path.
 * GetFileName and GetFileNameOnly pick a table or production file name by source and format,
 * asking the VersionContainer for the current version. Most fields are static, so every instance
 * shares them, and the constructor resets several, such as the user name, phone data and log name;
 * path, genPath and the version reference belong to each instance. Results depend on call order:
 * the log file name takes the computer name as it stands when the log name is set, and
 * SetDefaultDir rebuilds genPath.
 */
using System;
using System.Text;

namespace belberia
{
  public class NamesContainer
  {
    /// <summary>
    /// Folder stored under cfPath and exposed by sPath. The temporary XLSX and CSV folder names
    /// take its last backslash-separated segment, so for those selectors it must contain at least
    /// one backslash.
    /// </summary>
    private string path;

    /// <summary>
    /// Base folder for most composite names and for GetPath1, held per instance. The constructor
    /// sets it to path2 plus "\Z", and SetDefaultDir later replaces it with CostantData.HomePath
    /// plus "\Z", so names built from it change after that call.
    /// </summary>
    private string genPath;

    private static string defaultDir;
    
    private static string etichettePath;

    private static string etichettePathDue;

    private static string etichettePathVariabile;

    private static string etichettePathFisso;

    /// <summary>
    /// GetCompositeName appends this straight to genPath with no separator, as it also does with
    /// produzioneFolder, GenInfo and etichettePathVariabileUltimoLotto, so each of them needs a
    /// leading backslash to name a subfolder.
    /// </summary>
    private static string listPwdPath;

    private static string listPwdName;// userId + : ex. P:v06.68\data\passwd

    private static string listPwdName_prefisso = ":\\passwd"; // userId + : ex. P:v06.68\data\passwd

    private static string listPwdName_suffisso; // userId + : ex. P:v06.68\data\passwd

    private static string produzioneFolder;

    /// <summary>
    /// Production file name for binary format; GetFileName adds ".bin" to it.
    /// </summary>
    private static string produzioneSwMicro;

    private static string produzioneProgram;

    private static string ProduzionePath;

    private static string produzioneName;

    /// <summary>
    /// Production file name for header format, returned only by GetFileNameOnly; GetFileName has no
    /// header case and returns "." for it.
    /// </summary>
    private static string produzioneHeaderName;

    /// <summary>
    /// Production file name for text format, used by both file name methods after the version
    /// checks; GetFileName adds ".txt".
    /// </summary>
    private static string produzioneListaTxtName;

    private static string prefissoElencoTXT;

    private static string spoolEtichettePath = "";

    private static string listUltimoLottoName;

    private static string listZLastEntries;

    private static string etichettePathVariabileUltimoLotto;

    private static string headerPath;

    private static string log;
    private static string serialNum;
    private static string separator = "\\";

    private static string GenInfo;
    /// <summary>
    /// Name for the general info or table source in text format; table below serves the tab format
    /// and bin the binary format.
    /// </summary>
    private static string txttable;

    private static string
    table;

    private static string bin;

    private static string binCiclomem;

    private static string txtCiclomem;

    private static string
    csvCiclomem;

    private static string backslash = "\\";

    /// <summary>
    /// Scratch values shared by every instance. nome is cleared at the start of both file name
    /// methods and estensione at the start of GetFileName, so a previous result does not carry over
    /// into the next.
    /// </summary>
    private static string
    nome = "";

    private static string estensione = "";
    private static string strTemp = "";

    private static string homePathFullFlex = "";
    /// <summary>
    /// Starts as CostantData.logFolderName from the constructor. After
    /// SetCompositeName(cfLastLogFileName) it holds the full path of the log file, and both
    /// cfLastLogFileName and cfLastLogFileNamePath return it unchanged.
    /// </summary>
    private static string logFolder;
    /// <summary>
    /// Rebuilt on each caught error to hold the text passed to ErrorLog.WriteErrorLog.
    /// </summary>
    private System.Text.StringBuilder sb;
    private static string lastUsername;
    private static string homeDir = "";
    /// <summary>
    /// Phone values are set as a pair by SetGSMconnection, cleared by ResetGSMconnection, and read
    /// back through the cfPhoneNumber and cfPhoneDescription selectors.
    /// </summary>
    private static string phoneNumber = "";
    private static string phoneDescription = "";
    private static string rootDir = "";
    private static string checkUpdateFolder = "";
    /// <summary>
    /// Either empty or an underscore plus the name given to AddComputerToLogFilename. It is copied
    /// into the log file path only when that path is set.
    /// </summary>
    private static string computerName = "";

    private static string savePathDLdump;

    /// <summary>
    /// Queried by both file name methods. If it is null or GetVersion throws, the exception is
    /// caught and the method returns what it had built up to that point.
    /// </summary>
    VersionContainer refVC;

    /// <summary>
    /// Dump data by name index; the black-box dump hands it on in its progress events.
    /// </summary>
    public byte[][] myArr;
    public byte[][] myArrArr;

    /// <summary>
    /// Sets path from path1 and genPath from path2; for example, path2 "D:\data" gives genPath
    /// "D:\data\Z". Because the other fields are static, building a new instance clears the user
    /// name, phone data, root folder, computer name and log name for all instances. Folder names
    /// stored earlier, such as produzioneFolder, are kept.
    /// </summary>
    public NamesContainer(string path1, string path2, string user,string rootDir, string path3, VersionContainer vc
      )
    {
      savePathDLdump = "";

      refVC = vc;
      this.path = path1;

      this.genPath = path2 + "\\" + "Z";
      homePathFullFlex = "M";
      homeDir = "M";
      nome = "";
      estensione = "";
      strTemp = "";
      logFolder = CostantData.logFolderName;
      checkUpdateFolder = CostantData.checkUpdateFolderName;
      lastUsername = "";
      // The class name is needed here because the rootDir parameter hides the static field inside
      // the constructor; the field is cleared.
      NamesContainer.rootDir = "";
      phoneNumber = "";
      phoneDescription = "";
      computerName = "";
    }

    /// <summary>
    /// Records str as the default folder but rebuilds genPath from CostantData.HomePath rather than
    /// from str. Every later name based on genPath, including the ones from GetPath1, then lies
    /// under the home path.
    /// </summary>
    public void SetDefaultDir(string str)
    {

      NamesContainer.defaultDir = str;
      genPath = CostantData.HomePath + "\\" + "Z";
      return;

    }

    /// <summary>
    /// For cn "PC1", a log name "run" set afterwards becomes "run_PC1.0.xml". A log name set before
    /// this call keeps its old form until cfLastLogFileName is set again.
    /// </summary>
    public void AddComputerToLogFilename(string cn)
    {
      computerName = "_"+cn;

    }

    /// <summary>
    /// Returns the path or value for one selector, built from genPath, path, CostantData and the
    /// static fields. A selector with no case returns null, and any exception is logged and also
    /// yields null.
    /// </summary>
    public string GetCompositeName(tNames selector)
    {
      string home = "";
      try
      {

        // The five temporary selectors get an empty home, and all others get CostantData.HomePath
        // plus a backslash. Only cfHomeDir and cfCheckUpdateFolder use home, and the temporary
        // selectors have no case in the switch, so they end with null.
        if (selector == tNames.cfTemporaryHomeDir)
          home = "";
        else
        {
          if (selector == tNames.cfTemporaryHomeDumpCntlacoDir)
               home = "";
          else
            if((selector == tNames.cfTemporaryHomeDump55555Dir))
                 home = "";
            else
              if ((selector == tNames.cfTemporaryHomeDumpFullFlexDir))
                home = "";
              else
                if((selector == tNames.cfTemporaryHomeDumpRT2000Dir))
                   home = "";
                    else
           
            home = CostantData.HomePath + "\\";
        }
        

        switch (selector)
        {
          // With HomePath "C:\App" the result is "C:\App\Z".
          case  tNames.cfHomeDir:
            return home +"Z";
          

          case tNames.cfPath:
            return this.path;

          case tNames.cfGenPath:
            return this.genPath;

          // With genPath "D:\data\Z" and produzioneFolder "\prod" the result is "D:\data\Z\prod".
          case tNames.cfProductionCfgFolder:
            return this.genPath + NamesContainer.produzioneFolder;

          // Same value as cfLastLogFileName: the bare log folder name before a log name is set,
          // and the full log file path after.
          case tNames.cfLastLogFileNamePath:
            return NamesContainer.logFolder;
          
          case tNames.cfGenComponentFolder:
            return this.genPath + NamesContainer.GenInfo; 

          case tNames.cfEtichettaVariabileLastLotFolder:
            return this.genPath + NamesContainer.etichettePathVariabileUltimoLotto;

          case tNames.cfListPwdFolder:
            return this.genPath + NamesContainer.listPwdPath;

          // These four return the stored values as they are; each is empty after construction
          // until it is set.
          case tNames.cfUsername :
            return lastUsername;

          case tNames.cfPhoneNumber:
            return phoneNumber;

          case tNames.cfPhoneDescription :
            return phoneDescription;

          case tNames.cfRootDir :
            return rootDir;

          case tNames.cfCheckUpdateFolder :
            // Joins home, "Z", the constant log folder name and the stored check-update folder. It
            // uses CostantData.logFolderName, not logFolder, so setting a log file name does not
            // change this path.
            return home + "Z" + "\\" + CostantData.logFolderName + "\\" + NamesContainer.checkUpdateFolder;

          // Takes the last segment of path. For "C:\work\proj", LastIndexOf finds the backslash
          // before "proj", Substring gives "\proj" and TrimStart leaves "proj", so the result is
          // genPath\proj\<log folder>\<update folder>. A path with no backslash makes LastIndexOf
          // return -1, Substring throws, and the catch returns null.
          case tNames.cftempXLSXfolderName :
            return this.genPath + "\\"
                                  + path.Substring(path.LastIndexOf("\\"), path.Length - path.LastIndexOf("\\")).TrimStart('\\') + "\\"
                                   + CostantData.logFolderName + "\\" + NamesContainer.checkUpdateFolder;

          // Builds the same string as the XLSX selector.
          case tNames.cftempXCSVfolderName:
            return this.genPath + "\\"
                                  + path.Substring(path.LastIndexOf("\\"), path.Length - path.LastIndexOf("\\")).TrimStart('\\') + "\\"
                                  + CostantData.logFolderName + "\\" + NamesContainer.checkUpdateFolder;

          case tNames.cfLastLogFileName :
              return NamesContainer.logFolder;

        }
      }
      catch
      {
          // Only a fixed code is written to the log, so the caller sees nothing but the null
          // result.
          sb = new System.Text.StringBuilder();
          sb.Append("Errore RLHJO");
          sb.AppendLine();
          ErrorLog.WriteErrorLog(sb);
      }
      return null;
    }

    /// <summary>
    /// Stores str under one selector. Selectors with no case, including ones that are only read,
    /// such as cfGenPath and cfHomeDir, are ignored. There is no try block here, so an exception
    /// reaches the caller.
    /// </summary>
    public void SetCompositeName(tNames selector, string str)
    {

      switch (selector)
      {
        case tNames.cfPath:
          path = str;

          break;
        // Computes the full log file path once, using computerName as it is at this moment.
        case tNames.cfLastLogFileName :
          string home ="";
          


          // The form-name lookup chooses the home prefix, but every case, the default included,
          // uses CostantData.HomePath plus a backslash.
          switch (CostantData.htNameContainer[CostantData.csStrMainFormName])
          {
              case "frmRT2000":
              case "frmRT2000_5555":
              case "frmRT2000_Cntlaco":
              case "frmRT2000_FullFlex":
                  home = CostantData.HomePath + "\\";

                  break;

              default:
                  home = CostantData.HomePath + "\\";
                  break;
          }
          

                        
          // With HomePath "C:\App", str "run" and computerName "_PC1", the result is
          // "C:\App\Z\<log folder>\run_PC1.0.xml".
          NamesContainer.logFolder = home + "Z" + "\\" + CostantData.logFolderName + "\\" +
                                     str + computerName +".0.xml";
          break;

        case tNames.cfProductionCfgFolder:
          produzioneFolder = str;
          break;
        
        case tNames.cfGenComponentFolder :
          NamesContainer.GenInfo = str;
          break;

        case tNames.cfEtichettaVariabileLastLotFolder :
          NamesContainer.etichettePathVariabileUltimoLotto = str;
          break;

        case tNames.cfListPwdFolder :
          NamesContainer.listPwdPath = str;
          break;

        case tNames.cfListPwdName:
          NamesContainer.listPwdName = str;
          break;

        case tNames.cfListPwdName_prefisso :
          NamesContainer.listPwdName_prefisso = str;
          break;

        case tNames.cfListPwdName_suffisso :
          NamesContainer.listPwdName_suffisso = str;
          break;


        case tNames.cfRootDir :
            NamesContainer.rootDir = str;
            break;


        // Setting the user name also sets homeDir to CostantData.HomePath plus "\Z".
        case tNames.cfUsername:
            lastUsername = str;
            
            homeDir = CostantData.HomePath + "\\" + "Z";
            break;

        case tNames.cfPhoneNumber :
          phoneNumber = str;
          break;

        case tNames.cfPhoneDescription :
          phoneDescription = str;
          break;

        case tNames.cfCheckUpdateFolder :
          checkUpdateFolder = str;
          break;


        case tNames.cfSavePathDLdump :
          savePathDLdump = str;
          break;

        default :
          break;
      }
    }




    /// <summary>
    /// Returns the bare file name, without extension, for a source and format. It returns an empty
    /// string for combinations it does not handle: header format for the general source, and binary
    /// format for either source.
    /// </summary>
    public string GetFileNameOnly(tGenTableSource source, tGenTableFormat format)
    {
      nome = "";
      try
      {

        switch (source)
        {
          case tGenTableSource.csGenInfoOrTable:

            switch (format)
            {
              case tGenTableFormat.csHdr:
                break;

              // Rework gives table. Any other version that is not RC gives table whether or not it
              // is 6.69. An RC version leaves nome empty unless one of the checks below also
              // matches, and those checks only ever assign table, so the result is either table or
              // an empty string.
              case tGenTableFormat.csTab:
                if (refVC.GetVersion().IsRework())
                  nome = NamesContainer.table; else
                {
                    if (refVC.GetVersion().IsRc())
                    {
                    } else
                    {
                            if (refVC.GetVersion().Is6_69())
                        {
                            nome = NamesContainer.table;
                        }
                            else
                            {
                                nome = NamesContainer.table;
                            }
                    }
                }
                // Each check calls GetVersion again and assigns the same name as above. They
                // change the result only for an RC version, where they are the only way nome gets
                // set.
                if (refVC.GetVersion().Is7_38())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_21())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_31())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_34())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_50())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_42())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_64())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_71())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is8_72())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is9_21())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is9_30())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is9_31())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is9_64())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is9_79())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is9_46())
                    nome = NamesContainer.table;

                if (refVC.GetVersion().Is9_82())
                    nome = NamesContainer.table;





                if (refVC.GetVersion().Is6_64())
                    nome = NamesContainer.table;
                

                break;

              case tGenTableFormat.csTxt:
                // Same trace as the tab format, with txttable: a Rework version or one that is not
                // RC gets txttable, and an RC version gets it only if a later check matches.
                if (refVC.GetVersion().IsRework())
                  nome = NamesContainer.txttable;
                else
                {
                    if (refVC.GetVersion().IsRc())
                    {
                    }
                    else
                    {
                        if (refVC.GetVersion().Is6_69())
                        {
                            nome = NamesContainer.txttable;
                        }
                        else
                        {
                            nome = NamesContainer.txttable;
                        }
                    }
                }
                  




                    if (refVC.GetVersion().Is7_38())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_21())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_31())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_34())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_50())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_42())
                        nome = NamesContainer.txttable;

                  
                    if (refVC.GetVersion().Is8_64())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_71())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_72())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_21())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_30())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_31())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_64())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_79())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_46())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_82())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is6_64())
                        nome = NamesContainer.txttable;


                    break;
                


              default:
                break;
            }

            break;
          
          case tGenTableSource.csProductionFiles :

            switch (format)
            {
              // The production header name is returned without any version check.
              case tGenTableFormat.csHdr:
                nome = NamesContainer.produzioneHeaderName;
                break;
              case tGenTableFormat.csTxt:
                // Same version trace, using produzioneListaTxtName.
                if(refVC.GetVersion().IsRework())
                  nome = NamesContainer.produzioneListaTxtName;
                else
                {
                    if (refVC.GetVersion().IsRc())
                    {
                    }
                    else
                    {
                        if (refVC.GetVersion().Is6_69())
                        {
                            nome = NamesContainer.produzioneListaTxtName;
                        }
                        else
                        {
                            nome = NamesContainer.produzioneListaTxtName;
                        }
                    }
                }
                  




                if (refVC.GetVersion().Is7_38())
                  nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_21())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_31())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_34())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_50())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_42())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_64())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_71())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is8_72())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is9_21())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is9_30())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is9_31())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is9_64())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is9_79())
                    nome = NamesContainer.produzioneListaTxtName;
                
                if (refVC.GetVersion().Is9_46())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is9_82())
                    nome = NamesContainer.produzioneListaTxtName;

                if (refVC.GetVersion().Is6_64())
                    nome = NamesContainer.produzioneListaTxtName;


                
                break;




              default:
                break;
            }
            break;
        }
      }
      catch
      {
          // nome keeps whatever was assigned before the exception; if the first GetVersion call
          // failed, that is the empty string from the start of the call.
          sb = new System.Text.StringBuilder();
          sb.Append("Errore #DJMNSQ");
          sb.AppendLine();
          ErrorLog.WriteErrorLog(sb);
      }
      return nome;
    }

    /// <summary>
    /// Works like GetFileNameOnly but appends a dot and an extension chosen by format, and also
    /// handles binary format for both sources; header format is not handled. The result always
    /// contains the dot: an unhandled combination returns ".", and an RC version with no later
    /// match returns ".tab" or ".txt".
    /// </summary>
    public string GetFileName(tGenTableSource source, tGenTableFormat format)
    {
      // Clearing the shared scratch values first keeps a previous call's name or extension out of
      // this result.
      strTemp = "";
      nome = "";
      estensione = "";

      try
      {
      switch (source)
      {
        case tGenTableSource.csGenInfoOrTable:
          switch (format)
          {
            case tGenTableFormat.csTab:
              // Same version trace as in GetFileNameOnly. The extension is set only after the
              // checks, so an exception during them returns the name so far followed by a lone
              // dot, for example ".".
              if (refVC.GetVersion().IsRework())
                nome = NamesContainer.table;
              else
              {
                  if (refVC.GetVersion().IsRc())
                  {
                  }
                  else
                  {
                      if (refVC.GetVersion().Is6_69())
                      {
                          nome = NamesContainer.table;
                      }
                      else
                      {
                          nome = NamesContainer.table;
                      }
                  }
              }




                    if (refVC.GetVersion().Is7_38())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is8_21())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is8_31())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is8_34())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is8_50())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is8_42())
                        nome = NamesContainer.table;

                  
                    if (refVC.GetVersion().Is8_64())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is8_71())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is8_72())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is9_21())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is9_30())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is9_31())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is9_64())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is9_79())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is9_46())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is9_82())
                        nome = NamesContainer.table;

                    if (refVC.GetVersion().Is6_64())
                        nome = NamesContainer.table;



              // A table name of "gen" gives "gen.tab".
              estensione = "tab";
              break;

            case tGenTableFormat.csTxt:
              if (refVC.GetVersion().IsRework())
                nome = NamesContainer.txttable;
              else
              {
                  if (refVC.GetVersion().IsRc())
                  {
                  }
                  else
                  {
                      if (refVC.GetVersion().Is6_69())
                      {
                          nome = NamesContainer.txttable;
                      }
                      else
                      {
                          nome = NamesContainer.txttable;
                      }
                  }
              }




                    if (refVC.GetVersion().Is7_38())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_21())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_31())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_34())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_50())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_42())
                        nome = NamesContainer.txttable;


                    if (refVC.GetVersion().Is8_64())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_71())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is8_72())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_21())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_30())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_31())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_64())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_79())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_46())
                        nome = NamesContainer.txttable;

                    if (refVC.GetVersion().Is9_82())
                        nome = NamesContainer.txttable;


                    if (refVC.GetVersion().Is6_64())
                        nome = NamesContainer.txttable;




              estensione = "txt";
              break;

            // Binary format needs no version check: the result is bin plus ".bin".
            case tGenTableFormat.csBin:
              nome = NamesContainer.bin;
              estensione = "bin";
              break;

            default:
              break;
          }
          break;
         
         case tGenTableSource.csProductionFiles :
          switch (format)
          {
            case tGenTableFormat.csTxt:
              if (refVC.GetVersion().IsRework())
                nome = NamesContainer.produzioneListaTxtName;
              else
              {
                  if (refVC.GetVersion().IsRc())
                  {
                  }
                  else
                  {
                      if (refVC.GetVersion().Is6_69())
                      {
                          nome = NamesContainer.produzioneListaTxtName;
                      }
                      else
                      {
                          nome = NamesContainer.produzioneListaTxtName;
                      }
                  }
              }




                    if (refVC.GetVersion().Is7_38())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is8_21())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is8_31())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is8_34())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is8_50())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is8_42())
                        nome = NamesContainer.produzioneListaTxtName;

                   
                    if (refVC.GetVersion().Is8_64())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is8_71())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is8_72())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is9_21())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is9_30())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is9_31())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is9_64())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is9_79())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is9_46())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is9_82())
                        nome = NamesContainer.produzioneListaTxtName;

                    if (refVC.GetVersion().Is6_64())
                        nome = NamesContainer.produzioneListaTxtName;



              estensione = "txt";
              break;

            case tGenTableFormat.csBin :
              // NamesContainer.nome is the same static field as nome, so the result is
              // produzioneSwMicro plus ".bin".
              NamesContainer.nome = produzioneSwMicro;
              NamesContainer.estensione = "bin";
              break;

            default:
              break;
          }

          break;
      }
      }
      catch
      {
          sb = new System.Text.StringBuilder();
          sb.Append("Errore #CDKNSQ");
          sb.AppendLine();
          ErrorLog.WriteErrorLog(sb);
      }
      // Joins name and extension with a dot; when both are empty the result is ".".
      return nome + "." + estensione;

    }


    /// <summary>
    /// Stores both phone values together; GetCompositeName returns each through its own selector.
    /// </summary>
    public void SetGSMconnection(string ph, string des)
    {
      phoneNumber = ph;
      phoneDescription = des;
    }

    /// <summary>
    /// Clears both to empty strings, the same state the constructor leaves them in.
    /// </summary>
    public void ResetGSMconnection()
    {
      phoneNumber = "";
      phoneDescription = "";

    }

    /// <summary>
    /// The container's path (cfPath), e.g. the working folder Registration starts its tools in.
    /// </summary>
    public string sPath
    {
      get { return path; }
    }

    /// <summary>
    /// Paths of the remote monitor's log: idxPath2 the file of its header lines, idxPath8 the file
    /// of its legend lines, idxPath9 the folder the log is written to. Other selectors are those
    /// of GetCompositeName.
    /// </summary>
    public string GetPath1(tNames selector)
    {
      switch (selector)
      {
        case tNames.idxPath2:
          // These three join genPath with a fixed name, so they move with genPath when
          // SetDefaultDir replaces it.
          return this.genPath + "\\" + "RemoteMonitorHeader.txt";

        case tNames.idxPath8:
          return this.genPath + "\\" + "RemoteMonitorLegend.txt";

        case tNames.idxPath9:
          return this.genPath + "\\" + CostantData.logFolderName;
      }
      // Any other selector goes to GetCompositeName, so the ones it does not handle return null
      // here too.
      return GetCompositeName(selector);
    }
  }
}
