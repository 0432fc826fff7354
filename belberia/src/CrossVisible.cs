using System;
using System.Windows.Forms;

namespace belberia {
	public class CrossVisible {
		string visibleCondition;
		
		EvalArrLogicalDelegate EvalArrCondition;
		ParameterPanel[] arrCause;
		Panel[] arrEffect;
		ControlSetBooleanDelegate myControlSetVisibleCallback;
		GroupPanel gp = null;
		
		bool conflict;
		
		public CrossVisible(ParameterPanel[] cause, Panel[] effect, 
		                   string condition, LogicalExpressionParser refLEP) {

			this.arrCause = cause;
			this.arrEffect = effect;
			this.visibleCondition = condition;
			bool anyArgIsNote=false;
			bool anyArgIsClass=false;
			
			for (int i=0; i<cause.Length; i++)
				cause[i].crossVisible.Add(this);
				
			for (int i=0; i<effect.Length; i++) {
				if (effect[i] is GroupPanel) gp = effect[i] as GroupPanel;
				
				if (effect[i] is NotePanel) anyArgIsNote=true;
				if (effect[i] is GroupPanel) anyArgIsClass=true;
				else effect[i].Visible = true;
					
				this.myControlSetVisibleCallback = new ControlSetBooleanDelegate(this.ControlSetVisible);
			}
			
			this.conflict = anyArgIsNote && anyArgIsClass;
			
			this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);
			
			for (int i=0; i<cause.Length; ++i) {
				
				if (this.EvalArrCondition(this.visibleCondition, arrCause) == true)
					this.ControlSetVisible((arrEffect[0] as Control), true);
				else 
					this.ControlSetVisible((arrEffect[0] as Control), false);
					
			}
			
		}
		
		public void CheckAndSetVisible(ParameterPanel sender) {
		
			if(this.EvalArrCondition(this.visibleCondition, arrCause) == true) {
				this.ControlSetVisible((arrEffect[0] as Control), true);
			} else
				this.ControlSetVisible((arrEffect[0] as Control), false);
				
				//conta visibili
				if (gp != null) gp.RefreshLabel();
		}
		
		private void ControlSetVisible(Control control, bool en) {
		
			if (control.InvokeRequired) {
				control.BeginInvoke(this.myControlSetVisibleCallback, new object[]{control, en});
					
				return;
			}
			
			foreach (ParameterPanel PP in arrCause)
				if (PP.crossLock != null && control is PicturePanel) {
					PicturePanel pp=(control as PicturePanel);
					pp.setVisibilityState(en);
				}
			
			control.Visible = en;
		}
	}

	public class CrossSetValue {
		string enableCondition;
		string setExpression;
		
		EvalArrLogicalDelegate EvalArrCondition;
		EvalArithmeticDelegate EvalArithmetic;
		ParameterPanel[] arrCause;
		Panel[] arrEffect;
		Panel[] arrEvent;
		
		string showStr="";

		public CrossSetValue(ParameterPanel[] cause, Panel[] events, Panel[] effect, 
		                     string condition, string expression, LogicalExpressionParser refLEP,
		                     bool readonlyonHidden) {
			
			arrCause = cause;
			arrEffect = effect;
			arrEvent = events;
		
			enableCondition = condition;
			setExpression = expression;
			
			for (int i=0; i<cause.Length; i++)
				cause[i].crossSetValue.Add(this);
			
			this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);

			this.EvalArithmetic = new EvalArithmeticDelegate(refLEP.EvalArithmetic);
			
			//may concat with visible
			bool anyArgIsNote=false;
			bool anyArgIsClass=false;
			
			foreach (Panel eff in effect) {
				if (eff is NotePanel) 
					anyArgIsNote=true;
				if (eff is GroupPanel) 
					anyArgIsClass=true;
				else {
					eff.Visible = true;
					//settaggio trimmato a numero
					if (eff is ValuePanel)
						(eff as ValuePanel).FormattingNumber = true;					
				}
			}
			bool conflict = anyArgIsNote && anyArgIsClass;
				
			if (this.EvalArrCondition(this.enableCondition, arrCause) == true)
				arrEffect[0].Enabled = true;
			else 
				arrEffect[0].Enabled = false;
			
			Array.Resize<Panel>(ref arrEvent, arrEvent.Length+1);
			arrEvent[arrEvent.Length-1] = arrEffect[0];
				
			this.CheckAndSetValue(null);
			
		}
		public void CheckAndSetValue(Panel sender) {
			if (sender != null) {
				//processo eventi
				foreach (Panel PP in arrEvent)
					if(sender == PP && this.EvalArrCondition(this.enableCondition, arrCause) == false)
				    	return;
			}
			
			Panel effect = this.arrEffect[0];//ancora monopanel
			
			if (this.EvalArrCondition(this.enableCondition, arrCause) == false) {
				if (effect.Enabled == true)
					effect.Enabled = false;
					
				return;
			} else if (effect.Enabled == false)
				effect.Enabled = true;
				
			double val=0.0;
			
			if (this.setExpression != "null") {
				string showStr="";
				val = EvalArithmetic(this.setExpression, this.arrCause, out showStr);
			}

			if (this.arrEffect[0].Visible == false)
				return;
			if (effect is ValuePanel)
				(effect as ValuePanel).Value = val;
			else if (effect is DatePanel) {
				DatePanel dp = (effect as DatePanel);
				dp.IsUpdatingTextBox=false;
				dp.Value = 0.0;
				dp.IsUpdatingTextBox=true;
				dp.Value = val;
				
				//trigger
				if (sender != null)
					dp.EventExecute(null);
			}

			else if(effect is GroupPanel) {
				GroupPanel sp = (effect as GroupPanel);	
				sp.SetComboValue((int)val);		
			}
			
			else if(effect is SelectionPanel) {
				SelectionPanel sp = (effect as SelectionPanel);
				
				//wait all refresh
				if (sender == null) return;
						
				if(sp.SelectionType == EditingType.Binary_Value )
					sp.SelCellValue = (int)val;
				else 
					sp.SelCellModel = (int)val;
			} else if (effect is CommandPanel) {
				(effect as CommandPanel).IsActive = val == 0 ? false : true;
			} else if(effect is BitFieldPanel) {
				BitFieldPanel bfp = (effect as BitFieldPanel);
				bfp.Value = (int)val;
			} else if(effect is SelClassPanel) {
				SelClassPanel scp = (effect as SelClassPanel);
				scp.RefreshSelectionWithoutWrite();
			}
		}
	}
	
	public class CrossLock {
		ParameterPanel[] arrEffect;
		ParameterPanel[] arrCause;
		
		public CrossLock(ParameterPanel[] cause, ParameterPanel[] effect) {
			this.arrCause = cause;
			this.arrEffect = effect;
		}
	}
	
	public class CrossImage {
		string imageCondition;
		
		ParameterPanel[] arrCause;
		DescriptionPanel[] arrEffect;
		System.Drawing.Image[] arrImage;
		string[] arrComment;
		
		EvalArrLogicalDelegate EvalArrCondition;
		
		ActivePanel[] arrEvent;
		
		public CrossImage(ParameterPanel[] causes, DescriptionPanel[] effects, System.Drawing.Image[] images, string[] args, string condition, LogicalExpressionParser refLEP, ActivePanel[] events) {
			
			this.arrCause = causes;
			this.arrEffect = effects;
			this.imageCondition = condition;
			this.arrImage = images;
			arrComment =args;
			this.arrEvent = events;
			
			for (int i=0; i<causes.Length; i++)
				causes[i].crossImage.Add(this);
				
			this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);
			
			for (int i=0; i<causes.Length; ++i) {
				
				if (this.EvalArrCondition(this.imageCondition, arrCause)
				    == true)
					this.arrEffect[0].Image = this.arrImage[0];										
				else 
					this.arrEffect[0].Image = this.arrImage[1];
					
				this.arrEffect[0].Args = this.arrComment[0];
					
			}
			
		}
		
		public void CheckAndSetImage(ParameterPanel sender) {
		
			if(this.EvalArrCondition(this.imageCondition, arrCause) == true) {
				this.arrEffect[0].Image = this.arrImage[0];	
				this.arrEffect[0].Args = this.arrComment[0];
			} else {
				this.arrEffect[0].Image = this.arrImage[1];
				this.arrEffect[0].Args = this.arrComment[1];
			}
		}
		
		public void SetImageOnEvent(ActivePanel sender) {
			if (!(sender is ActivePanel))
				return;
				
			int i=((ActivePanel)sender).ImageIndex;
				
			this.arrEffect[0].Image = this.arrImage[0];	
			this.arrEffect[0].Args = this.arrComment[i];
		}
	}
	
	public class CrossDescription {
		string descrCondition;
		                        
		ParameterPanel[]  arrCause;
		ActivePanel[] arrEffect;
		string[] arrDescr;
		
		EvalArrLogicalDelegate EvalArrCondition;
		
		ControlSetTextDelegate myControlSetTextCallback;
		
		public CrossDescription(ParameterPanel[] causes, ActivePanel[] effects, 
		                        string[] descriptions, string condition, LogicalExpressionParser refLEP) {
			
			arrCause = causes;
			arrEffect = effects;
			arrDescr = descriptions;
			descrCondition = condition;
			
			for (int i=0; i<causes.Length; ++i)
				causes[i].crossDescription.Add(this);
			
			for (int i=0; i<arrEffect.Length; ++i)
				arrEffect[i].Args = this.arrDescr[1];
				
			//gestione eventi
			this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);
		
			this.myControlSetTextCallback = new ControlSetTextDelegate(this.ControlSetText);
		}

		public void CheckAndSetDescription(ParameterPanel sender) {

			ActivePanel[] tmpArrCause = new ActivePanel[sender==null?1:2];
			
			tmpArrCause[0] = sender;
			
			for (int i=0; i<arrEffect.Length; ++i) {
			
				Array.Resize<ActivePanel>(ref tmpArrCause, sender==null?1:2);
				if (sender!=null)
					tmpArrCause[1] = arrEffect[i];
			
				if(this.EvalArrCondition(this.descrCondition, tmpArrCause)
				   == true)
					this.ControlSetText((arrEffect[i] as Control), this.arrDescr[0]);
				else  
					this.ControlSetText((arrEffect[i] as Control), this.arrDescr[1]);
			}
		}
		
		private void ControlSetText(Control control, string str) {
			if(control.InvokeRequired) {
				control.BeginInvoke(this.myControlSetTextCallback, new object[]{control, str});
			} else { 
				control.Text = str;
				
				//cercarlo se e' di tipo IPicture
				if (control is SheetPanel) {
					foreach (object obj in (control as SheetPanel).Controls) {
						if (obj is PicturePanel && (obj as PicturePanel).LinkWithSheet) { 
							PicturePanel pp = obj as PicturePanel;

							pp.ExecuteMouseClick(null);
						}
					}
				}
			}
		}
	}

	public class CrossDraw {
		ParameterPanel[] arrCause;
		ActivePanel[] arrEvent;
		object[] arrEffect;
		
		public CrossDraw(ParameterPanel[] causes, ActivePanel[] events,  
		                        object[] effects) {

			this.arrCause = causes;
			this.arrEvent = events;
			this.arrEffect = effects;
			
			for (int i=0; i<causes.Length; ++i)
				causes[i].crossDraw.Add(this);
			for (int i=0; i<effects.Length; ++i)
				if (arrEffect[i].GetType() == typeof(NotePanel)) {
					(arrEffect[i] as NotePanel).Cross1Draw.Add(this);
				}
			
			for (int i=0; i<events.Length; ++i)
				if (events[i].GetType() == typeof(NotePanel))
					(events[i] as NotePanel).Cross2Draw.Add(this);
		}
		
		public void CheckAndRefreshDraw(ParameterPanel sender) {

			lock(this) {
				foreach (object obj in this.arrEffect) {
					if (obj is NotePanel) {
						(obj as NotePanel).Draw(sender);
					}
				}
			}
		}
	}
	
	public class CrossAction {
		string descrCondition;
		
		ParameterPanel[]  arrCause;
		CommandPanel[] arrEffect;
		ParameterPanel pPanel;
		
		EvalArrLogicalDelegate EvalArrCondition;

		public CrossAction(ParameterPanel[] causes, CommandPanel[] effects, ParameterPanel arg,
		                   string condition, LogicalExpressionParser refLEP) {
		
			this.arrCause = causes;
			this.arrEffect = effects;
			this.descrCondition = condition;
			this.pPanel = arg;
			
			for (int i=0; i<causes.Length; ++i)
				causes[i].crossAction.Add(this);
			
			this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);
		}
		
		public void CheckCrossAction(ParameterPanel sender) {

			if(this.EvalArrCondition(this.descrCondition, arrCause) == true) {
				int val = pPanel != null ? (int)((double)pPanel.Cell.Value) : -1;
				foreach(CommandPanel eff in arrEffect)
					eff.ActionCommand(val);
			} else foreach(CommandPanel eff in arrEffect)				
					eff.BtnToUp(null);//dopo viene il toggle se abilitato
		}

	}
	
	public class CrossDataBase {
		ParameterPanel[] arrCause;
		Panel[] arrEffect; // same order of arrFields
		string[][] arrRecords;

		string[][] tmpHeadAndBody;
		string[] tmpRecord;
		
		string dblistFilename;
		
		int[] arrSelectionVal;
		string[] arrSelectionAlias;
		
		Diz[] arrDiz;
		
		public CrossDataBase(ParameterPanel[] causes, 
		                     Panel[] effects, System.Collections.ArrayList entryList,
		                     string externalFile, IniManager refIM, ParameterPanel selectionTarget,
		                     Diz[] arrD, VersionContainer refVC) {
			
			//load from external file
			if (externalFile.Length == 0)
				this.tmpHeadAndBody = IniListManager.Load(dblistFilename, refIM.Section);
			else {
	    		#if WIN_CE
	    		this.tmpHeadAndBody = IniListManager.Load(System.IO.Path.Combine(@"\", externalFile), "Base");
	    		#else
				this.tmpHeadAndBody = IniListManager.Load(externalFile, "Base");
				#endif
			}
			
			this.arrDiz = arrD;
			
			this.arrCause = causes;
			this.arrEffect = effects;
			
			int index=0;
			string[][] srcRows = (string[][])this.tmpHeadAndBody.Clone();
			this.arrSelectionVal = new int[tmpHeadAndBody.Length-1];
			this.arrSelectionAlias = new string[tmpHeadAndBody.Length-1];
			
			//for list
			ListBoxPanel listPanel = effects[0] as ListBoxPanel;
			
			if (effects[0] is ListBoxPanel) {
				(effects[0] as ListBoxPanel).BeginUpdate();
				(effects[0] as ListBoxPanel).ItemReset();
			}
			
			for (int i=1; i<tmpHeadAndBody.Length; i++) {
				
				if( refVC != null && tmpHeadAndBody[i].Length >= 3) {
					if(refVC.major < int.Parse(tmpHeadAndBody[i][2]))
						continue;
					
					//solo se dispongo delle informazioni di versuine
					if( tmpHeadAndBody[i].Length > 3 && tmpHeadAndBody[i][1] == "*" && refVC.release != tmpHeadAndBody[i][3] )
					    continue;
                } else if (refVC != null && tmpHeadAndBody[i].Length < 4)
                    continue; //entry not canclied in the last cycle
				
				arrSelectionVal[index] = int.Parse(tmpHeadAndBody[i][0]);
				arrSelectionAlias[index] = tmpHeadAndBody[i][1];
				++index;
				
				if (effects[0] is ListBoxPanel) {
					if (this.hasToAddArg(i, entryList))
						listPanel.ItemAdd(tmpHeadAndBody[i][1]);
					
					continue;
				}
					
				string tmpStr="";
				
				for(int j=1; j<tmpHeadAndBody[i].Length; j++)
					tmpStr+= tmpHeadAndBody[i][j] + (j==tmpHeadAndBody[i].Length-1?"":",");
				
				this.tmpHeadAndBody[i] = tmpStr.Split(',');
			}
			
			if (effects[0] is ListBoxPanel)
				(effects[0] as ListBoxPanel).EndUpdate();
			
			if (selectionTarget != null) {
				Array.Resize<int>(ref arrSelectionVal, index);
				Array.Resize<string>(ref arrSelectionAlias, index);
				
				selectionTarget.ForceRange(arrSelectionVal, arrSelectionAlias);
			}
			
			arrRecords = new string[tmpHeadAndBody.Length-1][];

			//attenzione: non puo funzionare se si invertono di posizione...
			this.SetExternalArrangement(
				ref this.tmpHeadAndBody, EntryHandler.Query(entryList, "@general.Arrange")
			);
			this.SetExternalArrangement(
				ref srcRows, EntryHandler.Query(entryList, "@general.Arrange")
			);
			
			for(int i=1; i<tmpHeadAndBody.Length; i++) {
				
				if( refVC != null && srcRows[i].Length >= 3) {
					if(refVC.major < int.Parse(srcRows[i][2]))
						continue;
						
						//solo se dispongo delle informazioni di versuine
						if( srcRows[i].Length > 3 && srcRows[i][1] == "*" && refVC.release != srcRows[i][3] )
			    			continue;
				} else if (refVC != null && srcRows[i].Length < 4)
                    continue; //entry not canclied in the last cycle
				
				//per campi nulli
				this.tmpRecord = tmpHeadAndBody[i];
				Array.Resize(ref this.tmpRecord, arrEffect.Length+2); 
				
				this.arrRecords[i-1] = this.tmpRecord;
				
				if (srcRows[i].Length>2 && srcRows[i][2] != "*")
					++Legacy.SumEntryCount;//Number of entry to dowload
			}

			for (int i=0; i<causes.Length; ++i) {
				causes[i].crossDataBase.Add(this);
			}
				
			this.CheckCrossDataBase(null);
		}
		
		public void CheckCrossDataBase(ParameterPanel sender) {

			//arrEffect[0] può essere sia di class ValuePanel, Selection
			//ActivePanel e ListBoxPanel
			if (arrEffect[0] is ValuePanel) {
				(arrEffect[0] as ValuePanel).IsLiftSheet =
				!this.hasToAddArg(arrCause[0].GetValueAsEnum<int>());

				(arrEffect[0] as ValuePanel).SetHeadAndBody(this.tmpHeadAndBody);
			} else if (arrEffect[0] is SelectionPanel) {
				(arrEffect[0] as SelectionPanel).IsLiftSheet =
				!this.hasToAddArg(arrCause[0].GetValueAsEnum<int>());

				(arrEffect[0] as SelectionPanel).SetHeadAndBody(this.tmpHeadAndBody);
			} else if (arrEffect[0] is ActivePanel) {
				bool hasToHide = !this.hasToAddArg(arrCause[0].GetValueAsEnum<int>());
				Control ctrl = arrEffect[0] as Control;
				ActivePanel tmp = ctrl as ActivePanel;

				if (hasToHide)
					ctrl.Visible = false;
				else
					ctrl.Visible = true;

				if (tmp.Group != null) {
					tmp.Group.RefreshLabel();
				}
			}
		}
		
		bool hasToAddArg(int PPvalue) {
			for(int i=0; i<arrSelectionVal.Length; ++i) {
				if((int)arrSelectionVal[i] == PPvalue)
					return true;
			}
			
			return false;
		}
		
		bool hasToAddArg(int i, System.Collections.ArrayList entryList) {
			
			string[] str = 
				EntryHandler.Query(entryList, tmpHeadAndBody[i][1], "isRowVisible");
			
			string[] show = str[0].Split(',');
			
			foreach (string sh in show)
				if (bool.Parse(sh) == false) return false;			

		
			return true;
		}
		
		void SetExternalArrangement(ref string[][] record, string[] arr) {
			//molto alla cazzo...
			if (arr.Length != record.Length-1)
				return;
			
			string[][] src = (string[][])record.Clone();
			for (int i=1; i<record.Length; i++) {
					record[i+int.Parse(arr[i-1])] = src[i];
			}
				
			record[0] = src[0];
		}
	}

	public class CrossLoadTxt {
		ParameterPanel causePar;
		ParameterPanel eventPar;
		ParameterPanel effectPar;

		CollaudoPanel registrationPanel = null;
		
		public CrossLoadTxt(ParameterPanel cause, ParameterPanel eevent, ActivePanel[] arrEffect) {
			this.causePar = cause;
			this.eventPar = eevent;

			foreach (ActivePanel AP in arrEffect) 
				if (AP is CollaudoPanel) {
					this.registrationPanel = (AP as CollaudoPanel);
					break;
				}
				
			VerbiCommand Verbi = null;
			
			if (registrationPanel != null)
				Verbi = registrationPanel.UserPermission;

			if (Verbi == null || Verbi["RN"] || Verbi["RA"]) {
				this.effectPar = (ParameterPanel)arrEffect[0];
				
				arrEffect[0].CrossLoadData.Add(this);
				
				this.CheckCrossLoadTxtPath(null);
			}
			
		}
		
		public CollaudoPanel GetRegistrationPanel() { return registrationPanel; }
		
		public string CheckCrossLoadTxtPath(ParameterPanel sender) {
			
			if (causePar != null && eventPar != null) {
				if (causePar.GetValueAsEnum<int>() != (int)NGenerator.EnableMkup)
					return "null";
				if (eventPar.GetValueAsEnum<int>() != (int)NGenerator.ActionOpenSec) 
					return "null";
			}
			
			SelectionPanel Pan = (effectPar as SelectionPanel);
			
			ListaSession ListSess;
			
			string path = Pan.CrossBase.Download((long)(Pan.SelCellValue), out ListSess);
			
			//tracciabilità accessi
			if(Legacy.Session != null)
				Legacy.Session.LogAction((long)23, (long)0, ListSess, (long)0, path);
				//alias 23 type 0
			//check se e' un txt
	    	string tmpPath = path.Split('.')[0];
	    	int tmp=0;
	    	
	    	if ((tmp=path.Split('.').Length-1) > 0)
		    	tmpPath += "."+path.Split('.')[tmp];

	    	if (tmpPath == path)
	    		path = Legacy.OpenExt(path);
	    	
	    	if (tmpPath.Split('.')[tmp > 0 ? 1 : 0] == "txt")
	    		Legacy.ViewTXT(path);
	    	else	//immagine generica
		    	try {	    		    		
		    		Legacy.ViewImage(path);
		    	} catch(Exception) {}
				
			return path;
		}
	}

	public class CrossUploadTxt {
		ParameterPanel causePar;
		EventPanel eventPnl;
		ParameterPanel effectPar;
		
		public CrossUploadTxt(ParameterPanel cause, EventPanel eevent, ParameterPanel effect) {
			this.causePar = cause;
			this.eventPnl = eevent;
			this.effectPar = effect;
			
			effectPar.crossUploadData.Add(this);
			
			CheckCrossUploadTxt(null);
			
			this.eventPnl.AddExecuteEvent(this.CheckCrossUploadTxt);
			
		}
		
		public bool CheckCrossUploadTxt(object sender) {
			
			if (causePar != null) {
				if (causePar.GetValueAsEnum<int>() != (int)NGenerator.EnableMkup) {
					return false;
				}
			}
			
			SelectionPanel Pan = (effectPar as SelectionPanel);
			
			ListaSession ListSess;
			
			if(Pan.CrossBase.Upload(NGenerator.NTXT_EXT, out ListSess) == System.Windows.Forms.DialogResult.OK) {
				//tracciabilità accessi
				if(Legacy.Session != null)
					Legacy.Session.LogAction((long)23, (long)1, ListSess, (long)0, Pan.CrossBase.PathFile);
					//alias 23 type 1
					
				return true;
			} else return false;
		}
	}

}
