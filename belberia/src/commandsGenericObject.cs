/*
 * Builds one section of a command screen: a scrolling, docked panel that holds a TableLayoutPanel
 * with a description panel in column 0 and a command panel in column 1 of each layout row.
 * SetLayout (through PrepareLayout) must run first. It stores the layout object and both panel
 * arrays, and sizes the table and its row and column styles. ResizeAndAdd then reads the same
 * arrays to even out column widths and place the panels. Every change to the control tree goes
 * through InvokeOrCall with delegates bound once in the constructor, so background threads can
 * drive the section; the des property and GetButton also read the command array and need a layout
 * set beforehand.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace belberia
{
	/// <summary>
	/// Shows one grid row per layout row, with the description in column 0 and the command in
	/// column 1. Control changes from another thread go through Invoke so they run on the UI
	/// thread.
	/// </summary>
	public class CommandsGenericObject : Panel
	{
		/// <summary>
		/// Both panel arrays are indexed by layout row; ResizeAndAdd reads entries 0 to
		/// layoutObj.rows - 1, so each needs at least that many entries.
		/// </summary>
		public CommandPanel[] arrCommandPanel;         // Riferimenti ai comandi visualizzati
		public DescriptionPanel[] arrDesPanel;         // Riferimenti alle descrizioni visualizzate
		
		/* INUTILIZZATI, MA ALTERNATIVI A arrDescriptionPanel */
		public ActivePanel[] arrActivePanel;         // Riferimenti ai comandi visualizzati

		/// <summary>
		/// Supplies rows, cols, sizes and the section flags; set by PrepareLayout and read again by
		/// ResizeAndAdd.
		/// </summary>
		public LayoutObject layoutObj;                 // Riferimenti a oggetto layout assenge a pannello

		public String sectionId;                       // Identificativo sezione del layout
		public bool hidden;                            // Indica se la sezione deve essere nascosta o meno
		public String sectionName;

		/// <summary>
		/// Built once in the constructor so InvokeOrCall can hand them to Invoke with an argument
		/// array matching the bound method's parameters.
		/// </summary>
		private ControlControlDelegate myControlAddControlCallback;
		private ControlDoDelegate myControlClearCallback;

		public TableLayoutAddControlDelegate myTableLayoutAddControlCallback;
		public ControlSetBooleanDelegate myControlSetEnableCallback;

		private StringBuilder sb;
		private String str;
		private TableLayoutPanel tableLayoutPanel;
		private Label labelIntestazioni;

		/// <summary>
		/// Column widths found by ResizeAndAdd; reset to zero at the start of each call.
		/// </summary>
		private int desPanelMaxWidth;
		private int cmdPanelMaxWidth;
		private int buttonMaxWidth;

		/// <summary>
		/// Starts On in the constructor; StopPlausibilityCheckAlive switches it Off and nothing
		/// here switches it back.
		/// </summary>
		public tOnOff checkAlive;

		#region ....................  Inizio blocco metodi operanti direttamente su oggetto Form  ....................
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CommandsGenericObject()
		{
			this.Visible = true;
			this.AutoScroll = true;
			this.AutoSize = true;
			// Fill plus AutoScroll lets the section take its parent's client area and scroll when
			// the table is larger.
			this.Dock = DockStyle.Fill;
			
			this.sb = new StringBuilder(); 
			this.tableLayoutPanel = new TableLayoutPanel();
			
			this.checkAlive = tOnOff.On;

			this.myControlAddControlCallback = new ControlControlDelegate(this.ControlAddControl);
			this.myControlClearCallback = new ControlDoDelegate(this.ControlClear);
			this.myTableLayoutAddControlCallback = new TableLayoutAddControlDelegate(this.TableLayoutAddControl);
			this.myControlSetEnableCallback = new ControlSetBooleanDelegate(this.ControlSetEnable);
		}
		
		/// <summary>
		/// A group that writes its messages into sbMsg.
		/// </summary>
		public CommandsGenericObject(StringBuilder sbMsg) : this()
		{
			// Replaces the builder made by the parameterless constructor, which runs first.
			this.sb = sbMsg;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void StopPlausibilityCheckAlive()
		{
			this.checkAlive = tOnOff.Off;
		}
		
		/// <summary>
		/// Passes the panel itself, so in WinForms its child description and command panels appear
		/// disabled along with it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CommandsEnable(bool en)
		{
			// From another thread, Invoke blocks the caller until the UI thread has applied the change.
			this.InvokeOrCall(this.myControlSetEnableCallback, new object[]{this, en});
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetLayout(LayoutObject lobj, CommandPanel[] arrCP, ActivePanel[] arrAP)
		{
			// Name and id of the section both come from lobj.idSection. The cast succeeds only if
			// arrAP really is a DescriptionPanel array (or of a derived type); otherwise it throws
			// InvalidCastException.
			this.PrepareLayout(lobj, arrCP, (DescriptionPanel[])arrAP, arrAP, lobj.idSection, lobj.idSection, lobj.hidden);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetLayout(LayoutObject lobj, CommandPanel[] arrCP, DescriptionPanel[] arrDes)
		{
			// The same array serves as descriptions and as active panels, which compiles because a
			// DescriptionPanel array converts to an ActivePanel array.
			this.PrepareLayout(lobj, arrCP, arrDes, arrDes, lobj.idSection, lobj.idSection, lobj.hidden);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ResizeAndAdd()
		{
			// Needs PrepareLayout first, since layoutObj and both arrays are dereferenced below;
			// the table joins this panel before the rows are measured and filled.
			this.InvokeOrCall(this.myControlAddControlCallback, new object[]{this, this.tableLayoutPanel});

			this.desPanelMaxWidth = 0;
			this.cmdPanelMaxWidth = 0;
			this.buttonMaxWidth   = 0;

			// Percorre pannelli
			for( int i=0; i < this.layoutObj.rows; i++ )
			{
				// Calcolo dimensione massima per colonna
				if(this.arrDesPanel[i].name != "")
				{
					// Rows whose panel name is empty take no part in the widths or minimum sizes,
					// but are still placed in the table below.
					if(this.arrDesPanel[i].Size.Width > this.desPanelMaxWidth)
					{
						this.desPanelMaxWidth = this.arrDesPanel[i].Size.Width;
					}
				}
				if(this.arrCommandPanel[i].name != "")
				{
					if(this.arrCommandPanel[i].Size.Width > this.cmdPanelMaxWidth)
					{
						this.cmdPanelMaxWidth = this.arrCommandPanel[i].Size.Width;
					}

					if (this.arrCommandPanel[i].showColumn == true)
					{
						// Only arrButton[0] is measured, yet both buttons of the row get the
						// resulting size.
						if(this.arrCommandPanel[i].arrButton[0].Size.Width > this.buttonMaxWidth)
						{
							this.buttonMaxWidth = this.arrCommandPanel[i].arrButton[0].Size.Width;
						}
					}
				}
			}

			// Example: widest command panel 200, widest button 50 gives command panels a minimum
			// width of 150 and buttons a width of 50. A widest button of 200 or more sets
			// buttonMaxWidth to 0 and keeps the command width whole.
			if (this.buttonMaxWidth >= this.cmdPanelMaxWidth)
			{
				this.buttonMaxWidth = 0;
			}
			else
			{
				this.cmdPanelMaxWidth -= this.buttonMaxWidth;
			}
			
			for( int i=0; i < this.layoutObj.rows; i++ )
			{
				// Applicazione dimensione massima per colonna
				if(this.arrDesPanel[i].name != "")
				{
					this.arrDesPanel[i].MinimumSize = new Size(this.desPanelMaxWidth,this.arrDesPanel[i].Size.Height);
				}
				if(this.arrCommandPanel[i].name != "")
				{
					this.arrCommandPanel[i].MinimumSize = new Size(this.cmdPanelMaxWidth,this.arrCommandPanel[i].Size.Height);

					if (this.arrCommandPanel[i].showColumn == true)
					{
						// Buttons are held to buttonMaxWidth and 15 to 20 pixels high; a width of
						// 0 means no width limit for WinForms MinimumSize and MaximumSize.
						this.arrCommandPanel[i].arrButton[0].MaximumSize = new Size(this.buttonMaxWidth,20);
						this.arrCommandPanel[i].arrButton[0].MinimumSize = new Size(this.buttonMaxWidth,15);						
						this.arrCommandPanel[i].arrButton[0].AutoSizeMode = AutoSizeMode.GrowOnly;

						this.arrCommandPanel[i].arrButton[1].MaximumSize = new Size(this.buttonMaxWidth,20);
						this.arrCommandPanel[i].arrButton[1].MinimumSize = new Size(this.buttonMaxWidth,15);						
						this.arrCommandPanel[i].arrButton[1].AutoSizeMode = AutoSizeMode.GrowOnly;
					}

				}
				
				// Aggiunta dei pannelli
				this.InvokeOrCall(this.myTableLayoutAddControlCallback, new object[]{ this.tableLayoutPanel, this.arrDesPanel[i], 0, i});
				this.InvokeOrCall(this.myTableLayoutAddControlCallback, new object[]{ this.tableLayoutPanel, this.arrCommandPanel[i], 1, i});
			}

		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void PrepareLayout(LayoutObject lo, CommandPanel[] arrCP, DescriptionPanel[] arrDes, ActivePanel[] arrP, String sName, String sId, bool customerHide)
		{
			// Only lo, arrCP and arrDes are checked; arrP may be null and is stored as given.
			if(lo != null && arrCP != null && arrDes != null)
			{
				this.layoutObj = lo;
				this.sectionName = sName;
				this.sectionId = sId;
				this.hidden = customerHide;
				
				// A section marked hidden is built like any other but not shown.
				this.Visible = !hidden;
				
				// TabIndex follows the layout's colID, cast to int.
				this.TabIndex=(int) lo.colID;
				
				// Resize Layout e PairPanels, FileCfg
				this.Size = new Size(this.layoutObj.tableSize);
				
				this.Name = this.sectionName;
				
				this.labelIntestazioni = new Label();
				this.labelIntestazioni.Size = new Size(140,15);
				this.labelIntestazioni.TextAlign = ContentAlignment.MiddleLeft;
				
				this.tableLayoutPanel.Size = new Size(this.layoutObj.tableSize);

				this.tableLayoutPanel.Name = this.sectionName+"Panel";
				
				this.tableLayoutPanel.RowCount = this.layoutObj.rows;
				// One column more than the layout counts.
				this.tableLayoutPanel.ColumnCount = this.layoutObj.cols + 1;
				
				this.tableLayoutPanel.AutoScroll=false;
				this.tableLayoutPanel.AutoSize=false;
				// FixedSize keeps the table at RowCount by ColumnCount cells instead of growing
				// when controls are added.
				this.tableLayoutPanel.GrowStyle=TableLayoutPanelGrowStyle.FixedSize;
				this.tableLayoutPanel.TabIndex = 0;
				
				for( int i=0; i < this.layoutObj.rows; i++ )
				{
					// Each row gets half of its share of sumSize_a[0] as a percentage:
					// rowsSize_a[i] = 4 and sumSize_a[0] = 20 give 4*0.5/20*100 = 10 percent.
					// Styles are appended, so a second call keeps the earlier ones in front.
					if(this.layoutObj.sumSize_a[0] > 0)
					{
						this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, (float)(((this.layoutObj.rowsSize_a[i]*0.5)/this.layoutObj.sumSize_a[0])*100)));
					}
					else
					{
						this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, (float)((this.layoutObj.rowsSize_a[i]/this.layoutObj.sumSize_a[0])*100)));
					}
				}
				
				for( int i=0; i < this.layoutObj.cols; i++ )
				{
					// Each column's percentage is its colsSize_a entry over sumSize_a[1]; the
					// extra column beyond cols gets no style.
					this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, (float)((this.layoutObj.colsSize_a[i]/this.layoutObj.sumSize_a[1]*100))));
				}
				
				// Stored after the table is configured; ResizeAndAdd, des and GetButton read them.
				this.arrDesPanel = arrDes;
				this.arrCommandPanel = arrCP;
				
				this.arrActivePanel = arrP;
			}
			else
			{
				throw new Exception("Layout objects not initialized or mismatching lenght descriptor");
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Clear()
		{
			// Removes this panel's children, the table among them; the table keeps its own cells,
			// and the stored arrays and layout stay set.
			this.InvokeOrCall(this.myControlClearCallback, new object[]{this});
			
		}

		#region ..................  Callback e metodi statici  ....................
		/// <summary>
		/// On the UI thread through Invoke when called from another one, else at once (also
		/// before the window handle exists).
		/// </summary>
		private void InvokeOrCall(Delegate d, object[] args)
		{
			// Invoke runs the delegate on the UI thread and rethrows its exceptions to the caller,
			// while DynamicInvoke wraps them in TargetInvocationException.
			if (this.InvokeRequired)
				this.Invoke(d, args);
			else
				d.DynamicInvoke(args);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ControlAddControl(Control parent, Control child)
		{
			parent.Controls.Add(child);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ControlClear(Control control)
		{
			control.Controls.Clear();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void TableLayoutAddControl(TableLayoutPanel parent, Control child, int col, int row)
		{
			// The is checks fail only for null arguments, which end in the exception below.
			if (parent is System.Windows.Forms.TableLayoutPanel && child is System.Windows.Forms.Control)
			{
				parent.Controls.Add(child, col, row);
			}
			else
			{
				throw new Exception("Wrong input parameters");
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ControlSetEnable(Control control, bool en)
		{
			control.Enabled = en;
		}
		#endregion ..................  Fine callback e metodi statici  ....................

		/// <summary>
		/// Created on first read of des and kept; null until then.
		/// </summary>
		private DescriptionPanel desPanel;

		/// <summary>
		/// The group's title (its tab's text).
		/// </summary>
		public String groupName
		{
			get { return this.sectionName; }
		}

		/// <summary>
		/// The panel heading the group: it relays the clicks of the group's commands
		/// (CommandPressed).
		/// </summary>
		public DescriptionPanel des
		{
			get
			{
				// Built once, so the CommandPressed subscription happens on first access only:
				// command panels swapped in later are not linked, and arrCommandPanel must already
				// be set.
				if (this.desPanel == null)
				{
					this.desPanel = new DescriptionPanel();
					// Takes sectionName at first access; later renames do not reach it.
					this.desPanel.businessName = this.sectionName;
					foreach (CommandPanel cp in this.arrCommandPanel)
						cp.CommandPressed += new CommandEventHandler(this.desPanel.OnCommandPressed);
				}
				return this.desPanel;
			}
		}

		public CommandsObjectStructure[] cmdStruct
		{
			// A new array holding one structure that wraps both arrays is built on every read.
			get { return new CommandsObjectStructure[] { new CommandsObjectStructure(this.arrCommandPanel, this.arrActivePanel) }; }
		}

		/// <summary>
		/// The button of the command named bt (or captioned bt), or null.
		/// </summary>
		public Button GetButton(string bt)
		{
			// The first match in array order wins; a command matched by name whose button is null
			// yields null.
			foreach (CommandPanel cp in this.arrCommandPanel)
				if (cp.name == bt || (cp.button != null && cp.button.Text == bt))
					return cp.button;
			return null;
		}
		#endregion ....................  Fine blocco metodi operanti direttamente su oggetto Form  ....................
	}
}
