/*
 * Hosts one configuration section as a WinForms tab page. It copies description, parameter and
 * virtual parameter panels out of a shared layout object, indexes the parameters in a sorted list
 * keyed by upper-cased name, and places the panels into a table layout. PrepareLayoutA or
 * PrepareLayoutB must run first: they build the context menu items, the heading label with
 * variable substitution, the version reference and zeroed navigation arguments, and PrepareLayoutA
 * also copies the panels and fills the parameter list. Index accessors, the table-placement
 * methods and the menu handlers all read that state, and control changes are sent to the UI thread
 * through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Collections;


namespace belberia {
// inserito per supportare il layout a tavola
// ! la struttura di questa classe e delle classi derivate è strettamente correlata alla struttura dell'elemento <begin_presentation> del relativo file di configurazione
// ! la diretta derivazione dalla classe TabPage è un ripiego dovuto al fatto che la classe contenuta si deve appoggiare su un oggetto di classe parent che sia un contenitore di Control
public class CfgSectionObject : TabPage {
   protected bool dbBackColor;
   public TableLayoutPanel tableLayoutPanel;
   public Label labelIntestazioni;
   public FlowLayoutPanel flowLayoutPanel;
   /// <summary>
   /// SetHidden calls methods on this grid in both branches, so it must be assigned before
   /// SetHidden runs; AddFlow reads the grid of each child section.
   /// </summary>
   public PanelGrid gridPanel;
   public bool hidden;                 // serve per lasciare invariata la visibilita nel caso in cui la singola sezione venga nascosta
   /// <summary>
   /// When READ_ONLY is false and this flag is false, SetHidden(false) copies READ_ONLY into
   /// gridPanel.ReadOnly; when the flag is true the grid's ReadOnly is left as it was.
   /// </summary>
   public bool localReadOnlyAndCheckDisableOnHidden;      // serve per lasciare invariato il valore di setCheckDisableOnHidden lasciando READ_ONLY a true
   /// <summary>
   /// PrepareCopiedLayout sets this to "Copied".
   /// </summary>
   public string layoutType;
   /// <summary>
   /// Holds a reference, not a copy, so when ResizeAndAdd rewrites nVirtualParameterPanel, every
   /// other holder of the same object sees the new count.
   /// </summary>
   public LayoutObject layoutObj;
   /// <summary>
   /// ResizeAndAdd and AddFlow pair entry i here with entry i of arrDesPanel, so arrDesPanel needs
   /// at least nParameterPanel entries.
   /// </summary>
   public ParameterPanel[] arrParPanel;
   public DescriptionPanel[] arrDesPanel;
   public ParameterPanel[] arrVirtualParPanel;
   /// <summary>
   /// Entry i links arrDesPanel[i] and arrParPanel[i], so nEventPanel may not exceed either of
   /// those counts.
   /// </summary>
   public EventPanel[] arrEventPanel;
   public ActivePanel[] arrActivePanel;
   /// <summary>
   /// Keys are upper-cased parameter names, so the index accessors walk parameters in sorted key
   /// order rather than panel order, and a repeated name (including two blank ones) makes Add throw
   /// ArgumentException.
   /// </summary>
   protected SortedList parameterList;   // una SortedList permette una gestione con relativo ordinamento tipo dictionary
   protected ToolStripMenuItem[] arrTsItems;
   /// <summary>
   /// Set by PrepareLayoutA and PrepareLayoutB from the caller's VersionContainer.
   /// </summary>
   protected VersionContainer myVC;

   // Declare the event using SendSectionEventHandler
   public event SendSectionEventHandler SendSectionPar;

   /*! @brief funzione per la gestione di un evento a cui è agganciato il processo di invio parametri verso il DDevice  associato alla CfgSectionObject */

   // Wrap event invocations inside a protected virtual method
   // to allow derived classes to override the event invocation behavior
   protected virtual void OnSendSectionPar(SendSectionEventArgs ssea) {
      // Copy to a temporary variable to be thread-safe.
      // in C# tmpSendSectionPar is simply a reference to the event queue
      SendSectionEventHandler tmpSendSectionPar = SendSectionPar;
      // In a single action test for null and invoke the event delegate
      // This ensures thread safety
      if (tmpSendSectionPar != null)
         tmpSendSectionPar(this, ssea);
   }

   /// <summary>
   /// Raised through ParameterValueChanged_Received, which forwards the incoming EventArgs with
   /// this section as sender.
   /// </summary>
   public event EventHandler ParameterValueChanged;

   protected virtual void OnParameterValueChanged(EventArgs ea) {
      // Copy to a temporary variable to be thread-safe.
      // in C# tmpPValChanged is simply a reference to the event queue
      EventHandler tmpPValChanged = ParameterValueChanged;
      if (tmpPValChanged != null)
         tmpPValChanged(this, ea);
   }

   /// <summary>
   /// Set together by SetPageChain and returned by GetPageBack and GetPageNext.
   /// </summary>
   private CfgSectionObject pageBack, pageNext;
   /// <summary>
   /// Captured once in SetPageChain; a later move of back or next to another parent is not
   /// reflected.
   /// </summary>
   private TabPage pageBackParent, pageNextParent;

   /// <summary>
   /// Assigned in PrepareCopiedLayout, so it stays null on a section prepared only through
   /// PrepareLayoutB.
   /// </summary>
   public ControlControlDelegate myControlAddControlCallback;
   public ControlDoDelegate myControlClearCallback;
   /// <summary>
   /// PrepareCopiedLayout fills this only when it is still null, so a delegate set beforehand is
   /// kept.
   /// </summary>
   public TableLayoutAddControlDelegate myTableLayoutAddControlCallback;    // delegati per layout di tipo tavola
   public bool isComposed;     // se 'true' indica una pagina contenente pagine corrispondenti a dispositivi diversi
   /// <summary>
   /// Must contain "_tc": GetName, SetHidden(false) and the heading substitution take the text
   /// before it, and without it IndexOf returns -1 and Substring throws
   /// ArgumentOutOfRangeException.
   /// </summary>
   public string sectionId;        // riferimento univoco alla sezione di configurazione
   public bool isSubsection;      // identifiva una sezione come subsezione da nascondere in fase di Import(), Export() o Check()
   EventArgs parameterValueChangedEventArgs;
   NumericUpDown focusedNumUpDown;
   int db1, db2, db3;                  // inserto per debug su Navigation
   /// <summary>
   /// Starts with zeroed page values in PrepareLayoutA or PrepareLayoutB; its se field is set by
   /// SetSendSectionNumber and sent by SendSectionPar_Click.
   /// </summary>
   public DeviceDataEventArgs navigationDataEventArgs;

   /// <summary>
   /// Built disabled in PrepareLayoutA or PrepareLayoutB with the three show items; closing it runs
   /// DropDown_Closed.
   /// </summary>
   protected ContextMenuStrip contextMenuStrip;
   protected ToolStripMenuItem tsMenuItemShowSectionParam;
   protected ToolStripMenuItem tsMenuItemShowSectionParAndValues;
   protected ToolStripMenuItem tsMenuItemShowSectionParTxtRead;
   protected ToolStripMenuItem tsMenuItemShowSectionVirtualParAndValues;
   /// <summary>
   /// PrepareLayoutA and PrepareLayoutB replace this with a new StringBuilder, so a builder passed
   /// to the StringBuilder constructor is dropped once either of them runs.
   /// </summary>
   protected StringBuilder sb;

   protected ToolStripSeparator tsSeparator;
   protected ToolStripMenuItem tsMenuItemSendSectionPar;

   public event DeviceDataEventHandler NavigationData;

   /// <summary>
   /// Raises NavigationData with the given arguments and this section as sender; nothing happens
   /// when no handler is attached.
   /// </summary>
   protected virtual void OnNavigationData(DeviceDataEventArgs ddEA) {
      // A local copy means a handler removed between the null test and the call cannot leave a
      // null delegate to invoke.
      DeviceDataEventHandler tmpNavigation = NavigationData;
      if (tmpNavigation != null)
         tmpNavigation(this, ddEA);
   }


   /*! @brief costruttore */

   public CfgSectionObject() : base() {
      parameterValueChangedEventArgs = new EventArgs();
   }

   /// <summary>
   /// A section that writes its messages into sbMsg.
   /// </summary>
   public CfgSectionObject(StringBuilder sbMsg) : this() {
      // Runs after the parameterless constructor through this(), so the EventArgs field is also
      // set.
      this.sb = sbMsg;
   }

   /// <summary>
   /// Falls back to TopLeft when no heading label exists, which happens when the heading is empty
   /// or its variable is not recognised.
   /// </summary>
   public ContentAlignment GetIntestazioneAlign() {
      return (this.labelIntestazioni != null) ? this.labelIntestazioni.TextAlign : ContentAlignment.TopLeft;
   }

   /// <summary>
   /// Order matters: PrepareCopiedLayout must fill arrParPanel and arrVirtualParPanel before
   /// PrepareParameters reads them, and the heading is built before the version and navigation
   /// state are stored.
   /// </summary>
   public void PrepareLayoutA(bool bck, string name, string intestazione, ContentAlignment align, LayoutObject lo, DescriptionPanel[] arrDP, ParameterPanel[] arrPP, ParameterPanel[] arrVP, string id, bool customerHide, VersionContainer refVC, bool contextMenuHide) {
      // A fresh builder per layout; all three show handlers clear and reuse it.
      sb = new StringBuilder();
      this.tsSeparator = new ToolStripSeparator();
      this.tsMenuItemSendSectionPar = new ToolStripMenuItem();
      this.tsMenuItemSendSectionPar.Text = Strings.CfgSectionObject_tsMenuItemSendSectionPar_Text;
      this.tsMenuItemSendSectionPar.Click += new System.EventHandler(this.SendSectionPar_Click);
      this.tsMenuItemShowSectionParAndValues = new ToolStripMenuItem();
      this.tsMenuItemShowSectionParAndValues.Text = Strings.CfgSectionObject_tsMenuItemShowSectionParAndValues_Text;
      this.tsMenuItemShowSectionParAndValues.Click += new System.EventHandler(this.ShowSectionParAndValues_Click);
      this.tsMenuItemShowSectionParam = new ToolStripMenuItem();
      this.tsMenuItemShowSectionParam.Text = Strings.CfgSectionObject_tsMenuItemShowSectionParam_Text;
      this.tsMenuItemShowSectionParam.Click += new System.EventHandler(this.ShowSectionParam_Click);
      this.tsMenuItemShowSectionParTxtRead = new ToolStripMenuItem();
      this.tsMenuItemShowSectionParTxtRead.Text = Strings.CfgSectionObject_tsMenuItemShowSectionParTxtRead_Text;
      this.tsMenuItemShowSectionParTxtRead.Click += new System.EventHandler(this.ShowSectionParamTxt_Click);
      this.tsMenuItemShowSectionVirtualParAndValues = new ToolStripMenuItem();
      this.tsMenuItemShowSectionVirtualParAndValues.Text = Strings.CfgSectionObject_tsMenuItemShowSectionVirtualParAndValues_Text;
      this.tsMenuItemShowSectionVirtualParAndValues.Click += new System.EventHandler(this.ShowSectionVirtualParAndValues_Click);
      this.contextMenuStrip = new ContextMenuStrip();
      this.contextMenuStrip.Items.Add(this.tsMenuItemShowSectionParAndValues);
      this.contextMenuStrip.Items.Add(this.tsMenuItemShowSectionParTxtRead);
      this.contextMenuStrip.Items.Add(this.tsMenuItemShowSectionVirtualParAndValues);
      // DropDown_Closed sets Parent.BackColor, so the page must have a parent whenever the menu
      // closes.
      this.contextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(this.DropDown_Closed);
      this.contextMenuStrip.Enabled = false;

      this.Text = name;
      this.sectionId = id;
      // A heading without the variable marker is used as is; with the marker, the marker and
      // everything after it are replaced by the matching custom message.
      if (intestazione != "") {
         // custom message with variable editing
         string variable;
         // Array length works as the "not found" value; it stays there unless the loop below finds
         // a match.
         int index = Strings.CfgSectionObject_PrepareLayout_customMsgItems.Length;
         int index0, index1;
         int len = intestazione.Length;
         index0 = intestazione.IndexOf(Strings.messageVariable);
         if( index0 < 0) {
            this.PrepareIntestazioni(name, intestazione, align, id, customerHide);
         } else {
            index1 = index0;
            // Scans to the boundary character or to the end, so a heading with no boundary takes
            // its variable name from the marker to the end of the string.
            while( index1 < len && intestazione[index1] != Strings.messageVariableBoundary)
               index1++;
            // Example: a marker of length 2 at index 4 and the boundary at index 10 give
            // Substring(6, 4), the four characters between them.
            variable = intestazione.Substring(index0 + Strings.messageVariable.Length, index1 - index0 - Strings.messageVariable.Length);
            for( int i = 0; i < Strings.CfgSectionObject_PrepareLayout_customMsgItems.Length; i++) {
               if( variable.Equals(Strings.CfgSectionObject_PrepareLayout_customMsgItems[i]) ) {
                  index = i;
                  break;
               }
            }
            // An unknown variable leaves index at the array length, so PrepareIntestazioni is
            // never called and no heading label is created.
            if( index < Strings.CfgSectionObject_PrepareLayout_customMsgItems.Length) {
               // Text before the marker is kept; the message replaces the marker, the variable and
               // any text after the boundary.
               this.PrepareIntestazioni(name, intestazione.Substring(0, index0) + Strings.CfgSectionObject_PrepareLayout_customMsgList[index], align, id, customerHide);
               // The heading above has already read this shared entry, so this section shows the
               // value left by an earlier section, and the next section to use the device-address
               // variable gets this section's name (the text before "_tc").
               if(Strings.CfgSectionObject_PrepareLayout_customMsgItems[index].Equals(Strings.messageDevAddr) ) Strings.CfgSectionObject_PrepareLayout_customMsgList[index] = this.sectionId.Substring(0, this.sectionId.IndexOf("_tc"));
            }
         }
      }
      // inserimento del riferimento alla versione x poterla immettere nei file di log
      this.myVC = refVC;

      // Gives this section its own copies of the panels, sized by the counts in lo.
      this.PrepareCopiedLayout(lo, arrDP, arrPP, arrVP);

      // sposta la generazione della Config. subito dopo la creazione di un oggetto Layout
      this.PrepareParameters();

      // Default don't allow navigation
      this.navigationDataEventArgs = new DeviceDataEventArgs();
      this.navigationDataEventArgs.DeviceSample = null;
      this.navigationDataEventArgs.AllowedPageBackValue = 0;
      this.navigationDataEventArgs.AllowedPageNextValue = 0;
   }
   /// <summary>
   /// Does the same menu, heading, version and navigation setup as PrepareLayoutA but copies no
   /// panels and builds no parameterList, so the members that read those stay unusable until they
   /// are set.
   /// </summary>
   public void PrepareLayoutB(bool bck, string name, string intestazione, ContentAlignment align, LayoutObject lo, ActivePanel[] arrP, string id, bool customerHide, VersionContainer refVC, bool contextMenuHide) {
      sb = new StringBuilder();
      this.tsSeparator = new ToolStripSeparator();
      this.tsMenuItemSendSectionPar = new ToolStripMenuItem();
      this.tsMenuItemSendSectionPar.Text = Strings.CfgSectionObject_tsMenuItemSendSectionPar_Text;
      this.tsMenuItemSendSectionPar.Click += new System.EventHandler(this.SendSectionPar_Click);
      this.tsMenuItemShowSectionParAndValues = new ToolStripMenuItem();
      this.tsMenuItemShowSectionParAndValues.Text = Strings.CfgSectionObject_tsMenuItemShowSectionParAndValues_Text;
      this.tsMenuItemShowSectionParAndValues.Click += new System.EventHandler(this.ShowSectionParAndValues_Click);
      this.tsMenuItemShowSectionParam = new ToolStripMenuItem();
      this.tsMenuItemShowSectionParam.Text = Strings.CfgSectionObject_tsMenuItemShowSectionParam_Text;
      this.tsMenuItemShowSectionParam.Click += new System.EventHandler(this.ShowSectionParam_Click);
      this.tsMenuItemShowSectionParTxtRead = new ToolStripMenuItem();
      this.tsMenuItemShowSectionParTxtRead.Text = Strings.CfgSectionObject_tsMenuItemShowSectionParTxtRead_Text;
      this.tsMenuItemShowSectionParTxtRead.Click += new System.EventHandler(this.ShowSectionParamTxt_Click);
      this.tsMenuItemShowSectionVirtualParAndValues = new ToolStripMenuItem();
      this.tsMenuItemShowSectionVirtualParAndValues.Text = Strings.CfgSectionObject_tsMenuItemShowSectionVirtualParAndValues_Text;
      this.tsMenuItemShowSectionVirtualParAndValues.Click += new System.EventHandler(this.ShowSectionVirtualParAndValues_Click);
      this.contextMenuStrip = new ContextMenuStrip();
      this.contextMenuStrip.Items.Add(this.tsMenuItemShowSectionParAndValues);
      this.contextMenuStrip.Items.Add(this.tsMenuItemShowSectionParTxtRead);
      this.contextMenuStrip.Items.Add(this.tsMenuItemShowSectionVirtualParAndValues);
      this.contextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(this.DropDown_Closed);
      this.contextMenuStrip.Enabled = false;

      this.Text = name;
      this.sectionId = id;
      // Same heading substitution as PrepareLayoutA, including the update to the shared custom
      // message list.
      if (intestazione != "") {
         // custom message with variable editing
         string variable;
         int index = Strings.CfgSectionObject_PrepareLayout_customMsgItems.Length;
         int index0, index1;
         int len = intestazione.Length;
         index0 = intestazione.IndexOf(Strings.messageVariable);
         if( index0 < 0) {
            this.PrepareIntestazioni(name, intestazione, align, id, customerHide);
         } else {
            index1 = index0;
            while( index1 < len && intestazione[index1] != Strings.messageVariableBoundary)
               index1++;
            variable = intestazione.Substring(index0 + Strings.messageVariable.Length, index1 - index0 - Strings.messageVariable.Length);
            for( int i = 0; i < Strings.CfgSectionObject_PrepareLayout_customMsgItems.Length; i++) {
               if( variable.Equals(Strings.CfgSectionObject_PrepareLayout_customMsgItems[i]) ) {
                  index = i;
                  break;
               }
            }
            if( index < Strings.CfgSectionObject_PrepareLayout_customMsgItems.Length) {
               this.PrepareIntestazioni(name, intestazione.Substring(0, index0) + Strings.CfgSectionObject_PrepareLayout_customMsgList[index], align, id, customerHide);
               if(Strings.CfgSectionObject_PrepareLayout_customMsgItems[index].Equals(Strings.messageDevAddr) ) Strings.CfgSectionObject_PrepareLayout_customMsgList[index] = this.sectionId.Substring(0, this.sectionId.IndexOf("_tc"));
            }
         }
      }
      // inserimento del riferimento alla versione x poterla immettere nei file di log
      this.myVC = refVC;

      // Default don't allow navigation
      this.navigationDataEventArgs = new DeviceDataEventArgs();
      this.navigationDataEventArgs.DeviceSample = null;
      this.navigationDataEventArgs.AllowedPageBackValue = 0;
      this.navigationDataEventArgs.AllowedPageNextValue = 0;
   }

   /// <summary>
   /// Creates the heading label but does not add it to any control collection; docking to the top
   /// stretches its width, so only the height of 24 counts.
   /// </summary>
   public void PrepareIntestazioni(string name, string intestazione, ContentAlignment align, string id, bool customerHide) {
      if (intestazione != "") {
         this.labelIntestazioni = new Label();
         this.labelIntestazioni.BackColor = System.Drawing.SystemColors.ControlLight;
         this.labelIntestazioni.Dock = System.Windows.Forms.DockStyle.Top;
         this.labelIntestazioni.Location = new System.Drawing.Point(0, 0);
         this.labelIntestazioni.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
         this.labelIntestazioni.Size = new System.Drawing.Size(0, 24);
         this.labelIntestazioni.TabIndex = 0;
         this.labelIntestazioni.Text = intestazione;
         this.labelIntestazioni.TextAlign = align;
         // Hidden labels are still created, so GetIntestazioneAlign returns their alignment.
         if (customerHide == true) {
            labelIntestazioni.Visible = false;
         }
      }

   }

   public void PrepareCopiedLayout(LayoutObject lo, DescriptionPanel[] arrDP, ParameterPanel[] arrPP, ParameterPanel[] arrVP) {
      //settaggi dei metodi di delegati per l'interfaccia GUI
      this.myControlAddControlCallback = new ControlControlDelegate(this.ControlAddControl);
      this.myControlClearCallback = new ControlDoDelegate(this.ControlClear);
      // Left untouched when already set, so it keeps a delegate chosen before this call.
      if (myTableLayoutAddControlCallback == null) {
         myTableLayoutAddControlCallback = new TableLayoutAddControlDelegate(this.TableLayoutAddControl);
      }

      this.layoutObj = lo;
      // CopyPanel gives the section its own panels; each source array must hold at least the count
      // read from lo, or indexing throws IndexOutOfRangeException.
      this.arrDesPanel = new DescriptionPanel[lo.nDescriptionPanel];
      for (int i = 0; i < lo.nDescriptionPanel; ++i) {
         this.arrDesPanel[i] = arrDP[i].CopyPanel();
      }
      this.arrParPanel = new ParameterPanel[lo.nParameterPanel];
      for (int i = 0; i < lo.nParameterPanel; ++i) {
         this.arrParPanel[i] = arrPP[i].CopyPanel();
      }
      this.arrVirtualParPanel = new ParameterPanel[lo.nVirtualParameterPanel];
      for (int i = 0; i < lo.nVirtualParameterPanel; ++i) {
         this.arrVirtualParPanel[i] = arrVP[i].CopyPanel();
      }
      // viene agganciato un metodo a tutti i Control istanziati a scopo visuale ... Params, Value & Description
      this.arrEventPanel = new EventPanel[lo.nEventPanel];
      this.layoutType = "Copied";
      // inizializza a zero la struttura
      for (int i = 0; i < lo.nEventPanel; ++i) {
         this.arrEventPanel[i] = new EventPanel();
         this.arrEventPanel[i].parPanel = null;					// la struttura viene inizializzata togliendo l'eventuale collegamento
         this.arrEventPanel[i].desPanel = null;					// la struttura viene inizializzata togliendo l'eventuale collegamento
      }
      for (int i = 0; i < lo.nEventPanel; ++i) {
         this.arrEventPanel[i].desPanel = this.arrDesPanel[i];
         this.arrEventPanel[i].parPanel = null;
      }
      for (int i = 0; i < lo.nEventPanel; ++i) {
         this.arrEventPanel[i].parPanel = this.arrParPanel[i];
      }
   }


   /// <summary>
   /// Builds the list from the shared default presentation array rather than from this section's
   /// panels; numPar must not exceed that array's length.
   /// </summary>
   public void PrepareParameters(int numPar) {
      string parName, parNameTxt, parAlias, parValue, parDV, parways, parnData, parMemo;
      this.parameterList = new SortedList();
      // Presizes the list to numPar so the Adds below do not need to grow it.
      parameterList.Capacity = numPar;
      for (int i = 0; i < numPar; ++i) {
         parName = tagLayout.arrayDefaultParameterPanelsPresentation[i].parName;
         parNameTxt = tagLayout.arrayDefaultParameterPanelsPresentation[i].parNameTxt;
         parAlias = tagLayout.arrayDefaultParameterPanelsPresentation[i].parAlias;
         parValue = tagLayout.arrayDefaultParameterPanelsPresentation[i].parValue;
         parDV = tagLayout.arrayDefaultParameterPanelsPresentation[i].parDV;
         parways = tagLayout.arrayDefaultParameterPanelsPresentation[i].parways;
         parnData = tagLayout.arrayDefaultParameterPanelsPresentation[i].parnData;
         parMemo = tagLayout.arrayDefaultParameterPanelsPresentation[i].parMemo;
         // The upper-cased key gives lookups that ignore case, while ParameterObj keeps the name
         // with its original case.
         parameterList.Add(parName.ToUpper(), new ParameterObj(parName, parNameTxt, parAlias, parValue, parDV, parways, parnData, parMemo));
      }
   }

   /*! @brief funzione per il popolamento di parameterList  */

   public void PrepareParameters() {
      // The count is the total of real and virtual panels; with no virtual panels it is just
      // nParameterPanel.
      int numPar = this.layoutObj.nParameterPanel;
      if (this.layoutObj.nVirtualParameterPanel != 0)
         numPar = numPar + this.layoutObj.nVirtualParameterPanel;

      this.parameterList = new SortedList();
      parameterList.Capacity = numPar;


      for (int i = 0; i < this.layoutObj.nParameterPanel; ++i) {
         // Keys come from the panel label text, so two panels with the same text in any case, or
         // two blank ones, throw ArgumentException.
         parameterList.Add(this.arrParPanel[i].parName.Text.ToUpper(), new ParameterObj(this.arrParPanel[i]));
      }
      for (int i = 0; i < this.layoutObj.nVirtualParameterPanel; ++i) {
         parameterList.Add(this.arrVirtualParPanel[i].parName.Text.ToUpper(), new ParameterObj(this.arrVirtualParPanel[i]));
      }

   }

   /*! @brief funzione per l'aggiunta dei parametri virtuali a parameterList  */

   public void PrepareVirtualParameters() {
      // PrepareParameters() already adds these keys, so calling this after it throws
      // ArgumentException on the first virtual name.
      for (int i = 0; i < this.layoutObj.nVirtualParameterPanel; ++i) {
         parameterList.Add(this.arrVirtualParPanel[i].parName.Text.ToUpper(), new ParameterObj(this.arrVirtualParPanel[i]));
      }
   }

   /// <summary>
   /// Lets a caller set the flag directly, so READ_ONLY can stay true while SetHidden keeps its own
   /// behaviour.
   /// </summary>
   public void SetLocalReadOnlyAndCheckDisableOnHidden(bool set) {
      this.localReadOnlyAndCheckDisableOnHidden = set;               // serve per lasciare invariato il valore di setCheckDisableOnHidden lasciando READ_ONLY a true
   }

   public void SetReadOnlyAndCheckDisableOnHidden () {
      // Stores the inverse of READ_ONLY: true gives false, false gives true.
      if( GlobalVariables.READ_ONLY)
         this.localReadOnlyAndCheckDisableOnHidden = false;          // serve per agire sulla visibilita delle varie sezioni quando READ_ONLY e' false (vedi il processo di Export)
      else this.localReadOnlyAndCheckDisableOnHidden = true;          // vedi sopra
   }

   /// <summary>
   /// The value is carried by SendSectionPar_Click into SendSectionEventArgs.
   /// </summary>
   public void SetSendSectionNumber(int val) {
      this.navigationDataEventArgs.se = val;
   }

   /// <summary>
   /// Both back and next must be non-null; a parent that is not a TabPage makes the cast throw
   /// InvalidCastException, and a missing parent is stored as null.
   /// </summary>
   public void SetPageChain(CfgSectionObject back, CfgSectionObject next) {
      this.pageBack = back;
      this.pageNext = next;
      this.pageBackParent = (TabPage)back.Parent;
      this.pageNextParent = (TabPage)next.Parent;
   }

   public System.Windows.Forms.TabPage GetPageBack() {
      return this.pageBack;
   }

   public System.Windows.Forms.TabPage GetPageNext() {
      return this.pageNext;
   }

   public System.Windows.Forms.TabPage GetParentPageBack() {
      return this.pageBackParent;
   }

   public System.Windows.Forms.TabPage GetParentPageNext() {
      return this.pageNextParent;
   }

   public bool IsSubsection() {
      return this.isSubsection;
   }

   public bool IsHidden() {
      return this.hidden;
   }

   /// <summary>
   /// Hiding blanks the title of this page and its child pages, clears the image and marks the grid
   /// parameters hidden. Showing restores the title from sectionId, recurses into child sections
   /// that hold controls and blanks the empty ones.
   /// </summary>
   public void SetHidden(bool hide) {
      this.hidden = hide;
      if (hide) {
         this.Text = "";
         this.ImageIndex = -1;
         // vengono commentati tutti i campi per evitare di inserire campi nell'albero dei campi hidden per l'export
         foreach (TabPage pg in this.Controls) {
            pg.Text = "";
         }
         // The read-only variant of the grid call is chosen by the global flag, not by this
         // section's local flag.
         if (GlobalVariables.READ_ONLY == true) {
            this.gridPanel.setConfigParameterCheckAllHiddenReadOnlyOnly();
         } else {
            this.gridPanel.setConfigParameterCheckAllHidden();      // vedi *4.8.01 
         }
      } else {
         // Example: a sectionId of "pump_tc3" restores the title "pump".
         this.Text = this.sectionId.Substring(0, sectionId.IndexOf("_tc"));
         this.ImageIndex = 0;
         // vengono commentati tutti i campi sistemando i globals per l'export
         foreach (TabPage pg in this.Controls) {                           // *4.8.01
            // Only children that hold controls and are CfgSectionObject are shown again
            // recursively; empty child pages keep a blank title.
            if (pg.Controls.Count > 0) {
               if (pg is CfgSectionObject)
                  ((CfgSectionObject)pg).SetHidden(false);
            }
            else pg.Text = "";
         }

         if (GlobalVariables.READ_ONLY == true) {
            this.gridPanel.setConfigParameterCheckAllVisibleReadOnlyOnly();
         } else {
            this.gridPanel.setConfigParameterCheckAllVisible();
            // This branch runs only when READ_ONLY is false, so with the local flag false the grid
            // becomes editable.
            if (!this.localReadOnlyAndCheckDisableOnHidden)
               this.gridPanel.ReadOnly = GlobalVariables.READ_ONLY;
         }
      }
   }

   /// <summary>
   /// Empties the table and flow panels and blanks the heading but keeps the panel arrays and
   /// parameterList, so ResizeAndAdd or AddFlow can place the panels again.
   /// </summary>
   public void Clear() {
      if (this.tableLayoutPanel != null) this.tableLayoutPanel.Controls.Clear();
      if (this.labelIntestazioni != null) this.labelIntestazioni.Text = "";
      if (this.flowLayoutPanel != null) this.flowLayoutPanel.Controls.Clear();
   }

   public string GetName() {
      // Example: "pump_tc3" gives "pump".
      return this.sectionId.Substring(0, this.sectionId.IndexOf("_tc"));
   }

   public int GetParNumber() {
      // Counts real and virtual parameters together, as both go into parameterList.
      return this.parameterList.Count;
   }

   public string GetInternalParValue(int j) {
      // j is a position in sorted key order: with parameters "SPEED" and "ALARM", index 0 is
      // ALARM.
      return ((ParameterObj)this.parameterList.GetByIndex(j)).GetInternalParValue();
   }
   /// <summary>
   /// Goes through the same SetParValue call as SetParValue below.
   /// </summary>
   public void SetInternalParValue(int j, string strVal) {
      ((ParameterObj)this.parameterList.GetByIndex(j)).SetParValue(strVal);
   }
   public string GetParValue(int j) {
      return ((ParameterObj)this.parameterList.GetByIndex(j)).GetParValue();
   }

   public void SetParValue(int j, string strVal) {
      ((ParameterObj)this.parameterList.GetByIndex(j)).SetParValue(strVal);
   }

   public string GetParName(int j) {
      return ((ParameterObj)this.parameterList.GetByIndex(j)).GetParName();
   }

   /*! @brief funzione per il richiamo degli Alias dei parametri  */

   public string GetAliasPList(int j) {
      return ((ParameterObj)this.parameterList.GetByIndex(j)).GetAliasPList();
   }

   public string GetParMemo(int j) {
      return ((ParameterObj)this.parameterList.GetByIndex(j)).GetParMemo();
   }

   /*! @brief aggiunge il controllo child a parent richiamando il delegato quando chiamato da un altro thread  */

   public void ControlAddControl(System.Windows.Forms.Control parent, System.Windows.Forms.Control child) {
      // Invoke runs the delegate on the UI thread and waits for it; the call made there takes the
      // else branch and adds the child directly.
      if (parent.InvokeRequired) {
         ControlControlDelegate d = new ControlControlDelegate(ControlAddControl);
         parent.Invoke(d, new object[] { parent, child });
      } else {
         parent.Controls.Add(child);
      }
   }
   /// <summary>
   /// Snapshot taken by ControlClear() and replayed by ControlAddControl().
   /// </summary>
   private Control[] clearedControls;

   /// <summary>
   /// Empties the page, keeping what it held for ControlAddControl().
   /// </summary>
   public void ControlClear() {
      // The copy has to happen before Clear empties the collection; on an empty page no snapshot
      // is taken and an earlier one is kept.
      if (this.Controls.Count > 0) {
         this.clearedControls = new Control[this.Controls.Count];
         this.Controls.CopyTo(this.clearedControls, 0);
      }
      this.ControlClear(this);
   }

   /// <summary>
   /// Puts back what ControlClear() took off the page.
   /// </summary>
   public void ControlAddControl() {
      // Clearing the snapshot afterwards makes a second call do nothing until ControlClear() takes
      // a new one.
      if (this.clearedControls == null) return;
      foreach (Control c in this.clearedControls)
         this.ControlAddControl(this, c);
      this.clearedControls = null;
   }

   public void ControlClear(System.Windows.Forms.Control control) {
      // Same Invoke pattern as ControlAddControl; the call on the UI thread clears the collection
      // directly.
      if (control.InvokeRequired) {
         ControlDoDelegate d = new ControlDoDelegate(ControlClear);
         control.Invoke(d, new object[] { control });
      } else {
         control.Controls.Clear();
      } 
   }
   private void TableLayoutAddControl(TableLayoutPanel parent, Control child, int col, int row) {
      // Same Invoke pattern, passing col and row so the UI-thread call places the child in that
      // table cell.
      if (parent.InvokeRequired) {
         TableLayoutAddControlDelegate d = new TableLayoutAddControlDelegate(TableLayoutAddControl);
         parent.Invoke(d, new object[] { parent, child, col, row });
      } else {
         parent.Controls.Add(child, col, row);
      } 
   }

   /// <summary>
   /// Places every description and parameter panel, plus its counter panel, into the table cells
   /// given by layoutObj, after hiding real parameters that a virtual one shadows. When there are
   /// no virtual panels, or every name is blank, the virtual count is replaced by the count of
   /// blank-named parameters.
   /// </summary>
   public void ResizeAndAdd() {
      int col, row, spanx, spany;
      int maxDesLabelLenght = 0;
      DescriptionPanel dp;
      ParameterPanel pp;
      tagCancellinoPanel cp;
      tableLayoutPanel.AutoSize = false;
      // alcune opzioni per il controllo del layout

      bool flag = false;
      // se ci sono troppi VirtualPar rispetto alla dimensione del layout c'e'errore, serve una sua rivisitazione
      if (this.layoutObj.nVirtualParameterPanel > 0) {
         tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
         for (int i = 0; i < this.layoutObj.nParameterPanel; ++i) {
            if (this.arrParPanel[i].parName.Text != "") {                    // se non e blank mette visibile se non e gia nascosto
               arrParPanel[i].parName.Visible = true;
               arrParPanel[i].parValue.Visible = true;
               arrDesPanel[i].desLabel.Visible = true;
               flag = true;
            }
            for (int j = 0; j < this.layoutObj.nVirtualParameterPanel; ++j) {
               // The comparison is exact, so "speed" and "SPEED" do not shadow each other, while a
               // blank real name matches a blank virtual name.
               if (this.arrParPanel[i].parName.Text == this.arrVirtualParPanel[j].parName.Text) {
                  arrParPanel[i].parName.Visible = false;
                  arrParPanel[i].parValue.Visible = false;
                  arrDesPanel[i].desLabel.Visible = false;
                  break;
               }
            }

         }
      }
      // Example: five parameters with two blank names and no virtual panels give flag false and
      // nVirtualParameterPanel = 2, written into the shared layout object.
      if (!flag) {
         tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.layoutObj.nVirtualParameterPanel = 0;
         for (int j = 0; j < this.layoutObj.nParameterPanel; ++j) {
            if (this.arrParPanel[j].parName.Text == "") {
               this.layoutObj.nVirtualParameterPanel++;
            }
         }
      }

      // pulisce la zona di interattivita
      foreach (CfgSectionObject pg in this.Controls) {
         if (pg.Controls.Count > 0) {
            // elemento non utilizzato nelle sezioni
         } else {
            this.ControlClear(pg);
         }
      }

      // aggiunge visivamente il Parametro (nome e posto vicino il valore) o la descrizione nella Panel relativa
      for (int i = 0; i < this.layoutObj.nParameterPanel; ++i) {
         if (this.arrDesPanel[i].desLabel.Width > maxDesLabelLenght)
            maxDesLabelLenght = this.arrDesPanel[i].desLabel.Width;
      }

      for (int i = 0; i < this.layoutObj.nParameterPanel; ++i) {
         dp = this.arrDesPanel[i];
         // per prima cosa atterra la descrizione sulla tavola
         col = this.layoutObj.arrDesPanel[i].col;
         row = this.layoutObj.arrDesPanel[i].row;
         spanx = this.layoutObj.arrDesPanel[i].spanx;
         spany = this.layoutObj.arrDesPanel[i].spany;

         // Equal widths keep the value column aligned; the panel is 10 pixels wider than its
         // label.
         dp.desLabel.Width = maxDesLabelLenght;
         dp.Width = maxDesLabelLenght + 10;

         this.TableLayoutAddControl(tableLayoutPanel, dp, col, row);
         // poi atterra il parametro con il valore a fianco
         pp = this.arrParPanel[i];
         cp = pp.cont;
         col = this.layoutObj.arrParPanel[i].col;
         row = this.layoutObj.arrParPanel[i].row;
         spanx = this.layoutObj.arrParPanel[i].spanx;
         spany = this.layoutObj.arrParPanel[i].spany;
         this.TableLayoutAddControl(this.tableLayoutPanel, pp, col, row);
         // The counter panel goes in the column right of its parameter panel.
         this.TableLayoutAddControl(this.tableLayoutPanel, cp, col + 1, row);
      }

      for (int i = 0; i < this.layoutObj.nEventPanel; ++i) {
         // ! vengono permessi accorpamenti di overlap o di oppurtunita
         this.layoutObj.arrEventPanel[i].col = (col = this.layoutObj.arrEventPanel[i].col);
         this.layoutObj.arrEventPanel[i].row = (row = this.layoutObj.arrEventPanel[i].row);
         this.layoutObj.arrEventPanel[i].spanx = (spanx = this.layoutObj.arrEventPanel[i].spanx);
         this.layoutObj.arrEventPanel[i].spany = (spany = this.layoutObj.arrEventPanel[i].spany);
         // These are the same panel objects that were placed in the loop above, since
         // PrepareCopiedLayout linked them by index.
         this.TableLayoutAddControl(this.tableLayoutPanel, this.arrEventPanel[i].parPanel, col, row);
         this.TableLayoutAddControl(this.tableLayoutPanel, this.arrEventPanel[i].desPanel, col, row);
      }
   }

   /// <summary>
   /// Styles every panel for flow display, then, for each empty child section, takes the next
   /// consecutive run of panels and places it in column 0 of this section's table: descriptions in
   /// rows 1 to rows and parameters in rows rows+1 to 2·rows.
   /// </summary>
   public void AddFlow() {
      int rows = 0;
      DescriptionPanel[] darr;
      ParameterPanel[] parr;
      foreach (DescriptionPanel arNumParDesPanel in this.arrDesPanel) {
         // Maximum width grows with the longest item in the layout: factor times maxLength.
         arNumParDesPanel.MaximumSize = new Size(GlobalVariables.MAX_DESLABEL_FSIZE * this.layoutObj.maxLength, GlobalVariables.sizeMAX_DESLABEL_FSIZE.Height);
         arNumParDesPanel.desLabel.Dock = DockStyle.Fill;
         arNumParDesPanel.desLabel.Padding = new System.Windows.Forms.Padding((int)0.4f * arNumParDesPanel.desLabel.Size.Height, (int)0.4f * arNumParDesPanel.desLabel.Size.Height, (int)0.4f * arNumParDesPanel.desLabel.Size.Height, (int)0.4f * arNumParDesPanel.desLabel.Size.Height);
         arNumParDesPanel.desLabel.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumParDesPanel.desLabel.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumParDesPanel.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumParDesPanel.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
      }
      foreach (ParameterPanel arNumParParPanel in this.arrParPanel) {
         arNumParParPanel.MaximumSize = new Size(GlobalVariables.MAX_PARLABEL_FSIZE * this.layoutObj.maxLength, GlobalVariables.MAX_PARLABEL_FSIZE);
         arNumParParPanel.Dock = DockStyle.Fill;
         arNumParParPanel.parName.Padding = new System.Windows.Forms.Padding((int)0.4f * arNumParParPanel.parName.Size.Height, (int)0.4f * arNumParParPanel.parName.Size.Height, (int)0.4f * arNumParParPanel.parName.Size.Height, (int)0.4f * arNumParParPanel.parName.Size.Height);
         arNumParParPanel.parName.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumParParPanel.parName.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumParParPanel.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumParParPanel.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumParParPanel.parValue.Padding = new System.Windows.Forms.Padding((int)0.4f * arNumParParPanel.parValue.Size.Height, (int)0.4f * arNumParParPanel.parValue.Size.Height, (int)0.4f * arNumParParPanel.parValue.Size.Height, (int)0.4f * arNumParParPanel.parValue.Size.Height);
         arNumParParPanel.parValue.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumParParPanel.parValue.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumParParPanel.cont.Dock = DockStyle.Left;
         arNumParParPanel.cont.Padding = new System.Windows.Forms.Padding((int)0.4f * arNumParParPanel.cont.Size.Height, (int)0.4f * arNumParParPanel.cont.Size.Height, (int)0.4f * arNumParParPanel.cont.Size.Height, (int)0.4f * arNumParParPanel.cont.Size.Height);
         arNumParParPanel.cont.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumParParPanel.cont.Name = "cont" + arNumParParPanel.parName.Name;
         // A counter 10 pixels wide, as tall as its parameter panel.
         arNumParParPanel.cont.Size = new System.Drawing.Size(10, arNumParParPanel.Size.Height);
         arNumParParPanel.cont.BackColor = System.Drawing.SystemColors.ControlDark;
      }
      // foreach casts each entry to VirtualParameterPanel, so a plain ParameterPanel in the array
      // throws InvalidCastException.
      foreach (VirtualParameterPanel arNumVirtualParPanel in this.arrVirtualParPanel) {
         arNumVirtualParPanel.MaximumSize = new Size(GlobalVariables.MAX_PARLABEL_FSIZE * this.layoutObj.maxLength, GlobalVariables.MAX_PARLABEL_FSIZE);
         arNumVirtualParPanel.Dock = DockStyle.Fill;
         arNumVirtualParPanel.parName.Padding = new System.Windows.Forms.Padding((int)0.4f * arNumVirtualParPanel.parName.Size.Height, (int)0.4f * arNumVirtualParPanel.parName.Size.Height, (int)0.4f * arNumVirtualParPanel.parName.Size.Height, (int)0.4f * arNumVirtualParPanel.parName.Size.Height);
         arNumVirtualParPanel.parName.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumVirtualParPanel.parName.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumVirtualParPanel.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumVirtualParPanel.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumVirtualParPanel.parValue.Padding = new System.Windows.Forms.Padding((int)0.4f * arNumVirtualParPanel.parValue.Size.Height, (int)0.4f * arNumVirtualParPanel.parValue.Size.Height, (int)0.4f * arNumVirtualParPanel.parValue.Size.Height, (int)0.4f * arNumVirtualParPanel.parValue.Size.Height);
         arNumVirtualParPanel.parValue.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumVirtualParPanel.parValue.BackColor = System.Drawing.SystemColors.ControlDark;
         arNumVirtualParPanel.cont.Dock = DockStyle.Left;
         arNumVirtualParPanel.cont.Padding = new System.Windows.Forms.Padding((int)0.4f * arNumVirtualParPanel.cont.Size.Height, (int)0.4f * arNumVirtualParPanel.cont.Size.Height, (int)0.4f * arNumVirtualParPanel.cont.Size.Height, (int)0.4f * arNumVirtualParPanel.cont.Size.Height);
         arNumVirtualParPanel.cont.Margin = new System.Windows.Forms.Padding(3, 1, 2, 1);
         arNumVirtualParPanel.cont.Name = "cont" + arNumVirtualParPanel.parName.Name;
         arNumVirtualParPanel.cont.Size = new System.Drawing.Size(10, arNumVirtualParPanel.Size.Height);
         arNumVirtualParPanel.cont.BackColor = System.Drawing.SystemColors.ControlDark;
      }
      // Every event panel must have both links set, as PrepareCopiedLayout does, or this throws
      // NullReferenceException.
      foreach (EventPanel arrNumEventPanel in this.arrEventPanel) {
         arrNumEventPanel.parPanel.Dock = DockStyle.Left;
         arrNumEventPanel.desPanel.Dock = DockStyle.Top;
      }
      int rowNumber = 0;
      foreach (CfgSectionObject pg in this.Controls) {
         if (pg.Controls.Count > 0) {
            // elemento non utilizzato nelle sezioni
         } else {
            this.ControlClear(pg);
            // A child grid with no rows falls back to the full parameter count.
            if (pg.gridPanel.Rows.Count == 0) rows = this.layoutObj.nParameterPanel; else rows = pg.gridPanel.Rows.Count;
            darr = new DescriptionPanel[rows];
            parr = new ParameterPanel[rows];
            // Example: a first child with 3 grid rows takes indexes 0 to 2; a second with an empty
            // grid and nParameterPanel 4 gets rowNumber 7 and takes indexes 3 to 6, so at least 7
            // panels must exist.
            rowNumber += rows;
            for (int i = 1; i < rows + 1; i++) {
               darr[i - 1] = this.arrDesPanel[i - 1 + rowNumber - rows];
               parr[i - 1] = this.arrParPanel[i - 1 + rowNumber - rows];
            }
            for (int i = 1; i < rows + 1; i++) {
               // Row 0 is left free; descriptions start in row 1.
               this.TableLayoutAddControl(this.tableLayoutPanel, darr[i - 1], 0, i);
               this.TableLayoutAddControl(this.tableLayoutPanel, parr[i - 1], 0, i + rows);
            }
         }
      }
   }

   protected void ParameterValueChanged_Received(object sender, EventArgs e) {
      // Lets child controls route value changes through this section to its subscribers.
      OnParameterValueChanged(e);
   }

   /*! @brief funzione per gestire gli eventi entrati nelle pagine  */

   private void TabPage_Enter(object sender, EventArgs e) {
      ContextMenuStrip cms = null;
      int i = 0;
      // Enters raised by inner controls of these type names are ignored; the check uses the bare
      // type name, so a type with the same name in another namespace is ignored too.
      if (sender.GetType().Name == "Panel" || sender.GetType().Name == "PanelMenuPage" || sender.GetType().Name == "ParameterPanel" || sender.GetType().Name == "VirtualParameterPanel" || sender.GetType().Name == "VirtualParameterPanel" || sender.GetType().Name == "Label" || sender.GetType().Name == "ASCIIPanel" || sender.GetType().Name == "TextBox" || sender.GetType().Name == "ComboBox" || sender.GetType().Name == "PanelGrid") {
         return;
      }
      foreach (TabController tc in GlobalVariables.tabControllerList) {
         // i marks that a controller named like this page was found; with none the method stops.
         if (tc.tcName == this.Name) { cms = tc.contextMenu; i = 1; break; }
      }
      if (i == 0) return;

      // The main page's first control must be a TabControl whose third control is a PageTab, or
      // the casts throw.
      TabControl tabControl = (TabControl)GlobalVariables.mainPage.Controls[0];   //previsto il solo primo tabcontrol attivo
      Control control = (PageTab)tabControl.Controls[2];     //contextmenu
      // Assigns that controller's menu, which may be null and would then clear the menu.
      control.ContextMenuStrip = cms;
   }

   /*! @brief funzione che visualizza Form con lettura in real-time di tutti i parametri visualizzati  */

   public void ShowSectionParam_Click(object sender, EventArgs e) {
      // Uses the first free global slot and passes its index to the form; with every slot taken
      // nothing opens.
      for (int i = 0; i < GlobalVariables.activeParamForms.Length; i++) {
         if (GlobalVariables.activeParamForms[i] == null) {
            GlobalVariables.activeParamForms[i] = new CfgSectionParam(this.arrParPanel, this.layoutObj, this.GetName(), i);
            GlobalVariables.activeParamForms[i].Show();
            break;
         }
      }
   }
   /*! @brief funzione che visualizza Form con Parametri e Valori paragonabile alla funzione "elencaParametri"  */

   public void ShowSectionParAndValues_Click(object sender, EventArgs e) {
      // Builds a header line (name, tag, TRUE or FALSE, seven zeros) and then one line per
      // parameter panel. Example: panel "speed" 120 wide and 0 high with a 20-high label gives
      // "SPEED 120 20 3 0 0 0 0 1 5 0 0 0 0 0 0 0".
      this.sb.Length = 0;

      this.sb.Append(this.GetName());
      this.sb.Append(" ");
      sb.Append(Strings.tagMenuItemShowSectionParTxt);
      this.sb.Append(" ");
      // The sender must be a ToolStripMenuItem, or the cast throws InvalidCastException.
      if (((ToolStripMenuItem)sender).Text == Strings.tagMenuItemShowSectionParAndValuesTXT) {
         this.sb.Append("TRUE");
      } else {
         this.sb.Append("FALSE");
      }
      this.sb.Append(" 0 0 0 0 0 0 0\r\n");                             // name fullperm w/r/h/f x y z w h lock visualizza tableLayout
      foreach (ParameterPanel pp in this.arrParPanel) {
         this.sb.Append(pp.parName.Text.ToUpper());
         this.sb.Append(" ");
         // A panel with zero width falls back to the width of its name label; height below is
         // handled the same way.
         this.sb.Append((pp.Width > 0) ? pp.Width : pp.parName.Width);
         this.sb.Append(" ");
         this.sb.Append((pp.Height > 0) ? pp.Height : pp.parName.Height);
         this.sb.Append(" 3");
         this.sb.Append(" 0");                                      // w/r/h/f X Y Z
         this.sb.Append(" 0 0 0 1 ");
         this.sb.Append("5");
         this.sb.Append(" 0 0 0 0 0 0 0"); // lock visualizza tableLayout
         this.sb.Append("\r\n");
      }
      string arnomi = this.sb.ToString();
      // Mode 1; the global activeForm reference is replaced by the new form.
      GlobalVariables.activeForm = new CfgSectionParAndValues(arnomi, this.parameterList, 1, null);
      GlobalVariables.activeForm.Visible = true;
   }

   /*! @brief funzione che visualizza Form con Parametri e Valori. I Valori dipendono da parameterFile presi dal DDevice  */

   public void ShowSectionParamTxt_Click(object sender, EventArgs e) {
      // Produces the same text as ShowSectionParAndValues_Click; only the mode passed to the form,
      // 2, differs.
      this.sb.Length = 0;
      this.sb.Append(this.GetName());
      this.sb.Append(" ");
      this.sb.Append(Strings.tagMenuItemShowSectionParTxt);
      this.sb.Append(" ");
      if (((ToolStripMenuItem)sender).Text == Strings.tagMenuItemShowSectionParAndValuesTXT) {
         this.sb.Append("TRUE");
      } else {
         this.sb.Append("FALSE");
      }
      this.sb.Append(" 0 0 0 0 0 0 0\r\n");                             // name fullperm w/r/h/f x y z w h lock visualizza tableLayout
      foreach (ParameterPanel pp in this.arrParPanel) {
         this.sb.Append(pp.parName.Text.ToUpper());
         this.sb.Append(" ");
         this.sb.Append((pp.Width > 0) ? pp.Width : pp.parName.Width);
         this.sb.Append(" ");
         this.sb.Append((pp.Height > 0) ? pp.Height : pp.parName.Height);
         this.sb.Append(" 3");
         this.sb.Append(" 0");                                      // w/r/h/f X Y Z
         this.sb.Append(" 0 0 0 1 ");
         this.sb.Append("5");
         this.sb.Append(" 0 0 0 0 0 0 0"); // lock visualizza tableLayout
         this.sb.Append("\r\n");
      }
      string arnomi = this.sb.ToString();
      // instanzia la finestra per l'esportazione dei parametri visibili
      GlobalVariables.activeForm = new CfgSectionParAndValues(arnomi, this.parameterList, 2, null);
      GlobalVariables.activeForm.Visible = true;
   }

   /*! @brief funzione che visualizza Form con Parametri virtuali e Valori. I Valori dipendono da parameterFile presi dal DDevice  */

   private void ShowSectionVirtualParAndValues_Click(object sender, EventArgs e) {
      // Lists the virtual panels instead, with the same line layout; the parameterList handed to
      // the form still holds both real and virtual parameters.
      this.sb.Length = 0;

      this.sb.Append(this.GetName());
      this.sb.Append(" ");
      sb.Append(Strings.tagMenuItemShowSectionParTxt);
      this.sb.Append(" ");
      if (((ToolStripMenuItem)sender).Text == Strings.tagMenuItemShowSectionParAndValuesTXT) {
         this.sb.Append("TRUE");
      } else {
         this.sb.Append("FALSE");
      }
      this.sb.Append(" 0 0 0 0 0 0 0\r\n");                             // name fullperm w/r/h/f x y z w h lock visualizza tableLayout
      foreach (ParameterPanel pp in this.arrVirtualParPanel) {
         this.sb.Append(pp.parName.Text.ToUpper());
         this.sb.Append(" ");
         this.sb.Append((pp.Width > 0) ? pp.Width : pp.parName.Width);
         this.sb.Append(" ");
         this.sb.Append((pp.Height > 0) ? pp.Height : pp.parName.Height);
         this.sb.Append(" 3");
         this.sb.Append(" 0");                                      // w/r/h/f X Y Z
         this.sb.Append(" 0 0 0 1 ");
         // The combined append gives the same tail as the two separate appends in the other
         // handlers.
         this.sb.Append("5 0 0 0 0 0 0 0"); // lock visualizza tableLayout
         this.sb.Append("\r\n");
      }
      string arnomi = this.sb.ToString();
      // Mode 3 selects the virtual-parameter view.
      GlobalVariables.activeForm = new CfgSectionParAndValues(arnomi, this.parameterList, 3, null);
      GlobalVariables.activeForm.Visible = true;
   }

   public void SendSectionPar_Click(object sender, EventArgs e) {
      // Handlers run during this call, so clickPktTX becomes true only after they return.
      this.OnSendSectionPar(new SendSectionEventArgs(this.navigationDataEventArgs.se));  // passa come informazione la sezione
      GlobalVariables.clickPktTX = true;
   }

   public void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
      // Needs a parent page; a page without one throws NullReferenceException here.
      this.Parent.BackColor = GlobalVariables.Bck1;
   }
   public void ShowSectionParam_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
      // Same reset as DropDown_Closed, for the parameter menu.
      this.Parent.BackColor = GlobalVariables.Bck1;
   }
   private void ShowContext(tMenuParam menuChoice) {
      // Only menuInit changes anything; tsMenuItemSendSectionPar must already exist, so
      // PrepareLayoutA or PrepareLayoutB must have run.
      if (menuChoice == tMenuParam.menuInit) {
         this.tsMenuItemSendSectionPar.Enabled = false;
      }
   }
}
}
