using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace belberia
{
    /// <summary>
    /// Shows one composite parameter: its parts are in arrStr, one per parameter panel, and the
    /// joined form is in str.
    /// </summary>
    public class CfgComposedSectionObject : CfgSectionObject
    {
        public BPEcomposedParameter composedPar;
        private string[] arrStr;
        private string str;
        public bool readOnly;

        ToolStripMenuItem tsMenuItemShowComposedSectionParAndValues;

        public CfgComposedSectionObject()
        {
        }

        public void PrepareLayoutComposed(bool bck, string name, string intestazione, ContentAlignment align, LayoutObject lo, ActivePanel[] arrP, string id, bool customerHide, VersionContainer refVC)
        {
            PrepareLayoutGeneric(bck, name, intestazione, align, arrP.Length, lo, arrP, id, customerHide, refVC);
        }

        public void PrepareLayoutComposed(bool bck, string name, string intestazione, ContentAlignment align, LayoutObject lo, DescriptionPanel[] arrDP, ParameterPanel[] arrPP, ParameterPanel[] arrVP, string id, bool customerHide, VersionContainer refVC)
        {
            PrepareLayoutGeneric(bck, name, intestazione, align, arrDP.Length, lo, arrDP, arrPP, arrVP, id, customerHide, refVC);
        }

        public void SetNameHeaderPar(string name, string header, string parName)
        {
            this.name = name;
            this.panelDescArray[0].txtDescription.backColor_ = this.defaultHeader;
            this.panelDescArray[0].txtDescription.text_ = header;
            this.panelDescArray[0].backColor_ = this.defaultHeader;
            this.panelDescArray[1].txtDescription.backColor_ = this.defaultText;
            this.panelDescArray[1].txtDescription.text_ = parName;
            this.panelDescArray[1].backColor_ = this.defaultText;

            ParameterPanel pan = (ParameterPanel)this.panelArray[2];

            pan.LCparameter.txtDescription.backColor_ = this.defaultText;
            pan.LCparameter.txtDescription.foreColor_ = Color.Black;
            pan.LCparameter.txtDescription.text_ = parName;
            pan.LCvalue.txtDescription.backColor_ = Color.GhostWhite;
            pan.LCvalue.txtDescription.foreColor_ = Color.Black;
            pan.txtMemory.setBackColor_woChangeEvt(Color.White);
            pan.txtMemory.setForeColor_woChangeEvt(Color.Black);
            pan.txtMemory.textboxEventEnable();
        }

		/// <summary>
		/// name must contain ':'. Without it IndexOf returns -1 and Substring(0, -1) throws
		/// ArgumentOutOfRangeException. It splits at the first colon only, so "A:B:C" gives section
		/// "A" and parameter "B:C".
		/// </summary>
		public void SetComposedParameter(string name, bool ro)
		{
            this.composedPar = new BPEcomposedParameter();

			string sect, par;
		    int posSep = name.IndexOf(":");
			sect = name.Substring(0, posSep);
            par = name.Substring(posSep + 1);
            
            this.composedPar.SetData(sect, par);
			// Both fields are read from composedPar once, here. AcquireFieldsFromGui later writes
			// panel texts into arrStr and rebuilds str through composedPar.
			this.arrStr = this.composedPar.arrIndexedStrPar;
			this.str = this.composedPar.compoundPar;

            this.readOnly = ro;
            if (this.readOnly)
            {
                this.DisableFields(true);
            }
		}

        public string GetComposedParameterName()
        {
            return this.str;
        }

        public string GetComposedParameterValue()
        {
            return this.composedPar.GetAllSelectedValues();
        }

        public void SetSeparator(string sep)
        {
            if (this.composedPar.separator != sep)
            {
                this.composedPar.separator = sep;
            }
        }

        /// <summary>
        /// The colours change without raising change events, so only the textMemory_ assignment can
        /// raise one. The field always ends black on white.
        /// </summary>
        public void SetComposedParInternalValue(string str)
        {
            this.panelParArray[0].txtMemory.setForeColor_woChangeEvt(Color.WhiteSmoke);
            this.panelParArray[0].txtMemory.setBackColor_woChangeEvt(Color.LightGreen);
            this.panelParArray[0].textMemory_ = this.composedPar.MergeFromAllIndexedStrings();
            this.panelParArray[0].txtMemory.setForeColor_woChangeEvt(Color.Black);
            this.panelParArray[0].txtMemory.setBackColor_woChangeEvt(Color.White);
        }

        public string GetLineSetComposedParValue()
        {
            return this.GetComposedParameterName() + Environment.NewLine + this.GetComposedParameterValue();
        }

        /// <summary>
        /// Assumes panelParArray has at least as many entries as listCompParValues.
        /// </summary>
        public void ShowAllInternalValues()
        {
            for (int i = 0; i < this.composedPar.listCompParValues.Count; i++)
            {
                ((ParameterPanel)panelParArray[i]).textMemory_ = this.composedPar.listCompParValues[i].ToString();
            }
        }

        /// <summary>
        /// Part i is taken from panel i, so arrStr must be at least as long as panelParArray. str
        /// is then rebuilt from the parts so that the name matches the edited values.
        /// </summary>
        public void AcquireFieldsFromGui()
        {
            for (int i = 0; i < this.panelParArray.Length; i++)
            {
                this.arrStr[i] = this.panelParArray[i].textMemory_;
            }
            this.str = this.composedPar.MergeFromAllIndexedStrings();
        }

        /// <summary>
        /// panelArray must have at least four entries, because indices 2 and 3 are used. With en
        /// false the panels get contextMenuStripEx, and the three menu items are created again on
        /// every such call.
        /// </summary>
        public void DisableFields(bool en)
        {
            for (int i = 0; i < this.panelParArray.Length; i++)
            {
                if (en == true)
                {
                    this.panelParArray[i].ContextMenuStrip = null;
                }
                else
                {
                    this.panelParArray[i].ContextMenuStrip = this.contextMenuStripEx;
                }
                this.panelParArray[i].Enabled = en;
            }

            if (en == true)
            {
                this.panelArray[2].ContextMenuStrip = null;
            }
            else
            {
                this.panelArray[2].ContextMenuStrip = this.contextMenuStripEx;
            }
            this.panelArray[2].Enabled = en;

            if (en == true)
            {
                this.panelArray[3].ContextMenuStrip = null;
            }
            else
            {
                this.panelArray[3].ContextMenuStrip = this.contextMenuStripEx;



                this.tsMenuItemSep = new ToolStripMenuItem();


                tsMenuItemShowComposedSectionParAndValues = new ToolStripMenuItem();

				this.tsMenuItemDownloadCompound = new ToolStripMenuItem();
			}
            this.panelArray[3].Enabled = en;

        }

        public void ShowComposedSectionParAndValues_Click(object sender, EventArgs e)
        {
            ShowComposedParametersAndValues();
        }

        /// <summary>
        /// Builds the text that ShowMe displays. First come the parts joined by ':', so {"A","B"}
        /// gives "A:B". Then each part is listed as "P1:", "P2:" and so on with its library values,
        /// and last comes the separator. If any part is null, only the BPEcomposedParameter2
        /// message is shown.
        /// </summary>
        private void ShowComposedParametersAndValues()
        {
            if (this.arrStr.Length < 1)
            {
                this.AddComposedParameter(BLL.Util.GetString((int)tString.BPEcomposedParameter1));
            }

            string str = "";
            bool fault = false;

            for (int i = 0; (i < this.arrStr.Length) && (fault == false); i++)
            {
                if (this.arrStr[i] != null)
                {
                    str += this.arrStr[i];
                    if (i != (this.arrStr.Length - 1))
                    {
                        str += ":";
                    }
                }
                else
                {
                    fault = true;
                }
            }
            if (fault == false)
            {
                str += Environment.NewLine;
                str += Environment.NewLine;
                for (int i = 0; (i < this.arrStr.Length); i++)
                {
                    str += "P" + (i + 1).ToString() + ": " + Environment.NewLine;
                    // A part with no library entries shows "(nothing)" when it is empty and "(not
                    // in library)" when it has text.
                    if (this.composedPar.listValues[i].Count < 1)
                    {
                        if ((this.arrStr[i] == null) || (this.arrStr[i] == ""))
                        {
                            str += "(nothing)";
                        }
                        else
                        {
                            str += "(not in library)";
                        }
                    }
                    else
                    {
                        System.Collections.ArrayList arrList = this.composedPar.listValues[i];
                        int ind = this.composedPar.listCompParValues[i];
                        for (int j = 0; j < arrList.Count; j++)
                        {
                            // "+ " marks the entry at index listCompParValues[i]. When
                            // manageOnLibStored_ is not true, every entry gets "+ ".
                            bool selected = (j == ind) || (((GuiByteArrayOrString)this.panelParArray[i].rtxtValue).refVC.manageOnLibStored_ != true);
                            str += (selected ? "+ " : "  ");
                            str += arrList[j].ToString(); if (j != (arrList.Count - 1)) str += Environment.NewLine;
                        }
                        str += Environment.NewLine;
                    }
                    str += Environment.NewLine;
                }
                str += Environment.NewLine + BLL.Util.GetString((int)tString.SeparatorEq) + this.composedPar.separator;
            }
            else
            {
                str = BLL.Util.GetString((int)tString.BPEcomposedParameter2);
            }
            this.ShowMe(str);
        }

        /// <summary>
        /// Removes the opening and closing handlers from the menu that owns tsMenuItemSep, so they
        /// are not added up over repeated openings. Owner is null when the item is in no menu.
        /// </summary>
        private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.rtxtValue.textboxEventChanged += this.textValueTextboxEventChanged;
            if (null != this.tsMenuItemSep.Owner)
            {
                ((ToolStripDropDownMenu)this.tsMenuItemSep.Owner).Opening -= this.contextMenuOpening_Handler;
                ((ToolStripDropDownMenu)this.tsMenuItemSep.Owner).Closed -= this.DropDown_Closed;
            }
        }
    }
}
