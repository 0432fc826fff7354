/*
 * Binds one composed parameter, named as section:parameter, to the panels of a configuration
 * section. SetComposedParameter must run first: it creates composedPar and takes arrStr and str
 * from it, and the getters, AcquireFieldsFromGui and the summary dialog then read those.
 * AcquireFieldsFromGui moves values from the panels into arrStr. ShowAllInternalValues and
 * SetComposedParInternalValue move them from composedPar back into the panels. DisableFields
 * attaches or removes the context menu. The two menu handlers detach the value-changed notice of
 * active panel 2 while a menu is open and attach it again when it closes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace belberia
{
    public class CfgComposedSectionObject : CfgSectionObject
    {
        /// <summary>
        /// Created anew by SetComposedParameter. Until then it is null, and methods that use it
        /// throw NullReferenceException.
        /// </summary>
        public BPEcomposedParameter composedPar;
        /// <summary>
        /// Indexed parts of the composed parameter, read from composedPar after SetData. Part i
        /// belongs to parameter panel i.
        /// </summary>
        private string[] arrStr;
        /// <summary>
        /// Composed parameter name. It is first taken from composedPar.compoundPar and is replaced
        /// by the merge of the parts in AcquireFieldsFromGui.
        /// </summary>
        private string str;
        public bool readOnly;

        ToolStripMenuItem tsMenuItemShowComposedSectionParAndValues;

        public CfgComposedSectionObject()
        {
        }

        /// <summary>
        /// This overload and the next hand their arguments unchanged to PrepareLayoutB and
        /// PrepareLayoutA of the base class, with false as the last argument. They differ only in
        /// whether active panels or separate description, parameter and value panels are passed.
        /// </summary>
        public void PrepareLayoutComposed(bool bck, string name, string intestazione, ContentAlignment align, LayoutObject lo, ActivePanel[] arrP, string id, bool customerHide, VersionContainer refVC)
        {
            PrepareLayoutB(bck, name, intestazione, align, lo, arrP, id, customerHide, refVC, false);
        }

        public void PrepareLayoutComposed(bool bck, string name, string intestazione, ContentAlignment align, LayoutObject lo, DescriptionPanel[] arrDP, ParameterPanel[] arrPP, ParameterPanel[] arrVP, string id, bool customerHide, VersionContainer refVC)
        {
            PrepareLayoutA(bck, name, intestazione, align, lo, arrDP, arrPP, arrVP, id, customerHide, refVC, false);
        }

        /// <summary>
        /// Needs at least two entries in arrDesPanel and a ParameterPanel at arrActivePanel[2], or
        /// the cast throws InvalidCastException. Description panel 0 shows the header on the
        /// control colour, while panel 1 and the active panel show parName on GlobalVariables.Bck1.
        /// </summary>
        public void SetNameHeaderPar(string name, string header, string parName)
        {
            this.Name = name;
            this.arrDesPanel[0].desLabel.BackColor = SystemColors.ControlLight;
            this.arrDesPanel[0].desLabel.Text = header;
            this.arrDesPanel[0].BackColor = SystemColors.ControlLight;
            this.arrDesPanel[1].desLabel.BackColor = GlobalVariables.Bck1;
            this.arrDesPanel[1].desLabel.Text = parName;
            this.arrDesPanel[1].BackColor = GlobalVariables.Bck1;

            ParameterPanel pan = (ParameterPanel)this.arrActivePanel[2];

            pan.parName.BackColor = GlobalVariables.Bck1;
            pan.parName.ForeColor = Color.Black;
            pan.parName.Text = parName;
            pan.parValue.BackColor = Color.GhostWhite;
            pan.parValue.ForeColor = Color.Black;
            pan.parValue.BackColor = Color.White;
            pan.parValue.ForeColor = Color.Black;
            pan.parValue.Enabled = true;
        }

		public void SetComposedParameter(string name, bool ro)
		{
            this.composedPar = new BPEcomposedParameter();

			string sect, par;
		    // Only the first colon splits: "Radio:Ch:1" gives section "Radio" and parameter
		    // "Ch:1". A name without a colon gives posSep -1, and Substring(0, -1) throws
		    // ArgumentOutOfRangeException.
		    int posSep = name.IndexOf(":");
			sect = name.Substring(0, posSep);
            par = name.Substring(posSep + 1);
            
            this.composedPar.SetData(sect, par);
			this.arrStr = this.composedPar.arrIndexedStrPar;
			this.str = this.composedPar.compoundPar;

            // With ro true, DisableFields(true) runs, which removes the context menus and leaves
            // the panels enabled. With ro false the panels keep their current state.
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
            // Assigns only when the separator differs, so an equal value leaves composedPar
            // untouched.
            if (this.composedPar.separator != sep)
            {
                this.composedPar.separator = sep;
            }
        }

        /// <summary>
        /// The shown value comes from composedPar's merge of its indexed strings. The colours
        /// switch to green and back within the same call, so the field ends black on white.
        /// </summary>
        public void SetComposedParInternalValue(string str)
        {
            this.arrParPanel[0].parValue.ForeColor = Color.WhiteSmoke;
            this.arrParPanel[0].parValue.BackColor = Color.LightGreen;
            this.arrParPanel[0].SetStrValue(this.composedPar.MergeFromAllIndexedStrings());
            this.arrParPanel[0].parValue.ForeColor = Color.Black;
            this.arrParPanel[0].parValue.BackColor = Color.White;
        }

        public string GetLineSetComposedParValue()
        {
            // The name part comes from str, which reflects panel edits only after
            // AcquireFieldsFromGui. The value part is read from composedPar on every call.
            return this.GetComposedParameterName() + Environment.NewLine + this.GetComposedParameterValue();
        }

        /// <summary>
        /// Assumes arrParPanel has at least as many entries as listCompParValues.
        /// </summary>
        public void ShowAllInternalValues()
        {
            // Each entry of listCompParValues is the selected index for part i, shown as its
            // decimal text.
            for (int i = 0; i < this.composedPar.listCompParValues.Count; i++)
            {
                ((ParameterPanel)arrParPanel[i]).SetStrValue(this.composedPar.listCompParValues[i].ToString());
            }
        }

        /// <summary>
        /// Part i is taken from panel i, so arrStr must be at least as long as arrParPanel. str
        /// is then rebuilt from the parts so that the name matches the edited values.
        /// </summary>
        public void AcquireFieldsFromGui()
        {
            for (int i = 0; i < this.arrParPanel.Length; i++)
            {
                this.arrStr[i] = this.arrParPanel[i].strValue;
            }
            this.str = this.composedPar.MergeFromAllIndexedStrings();
        }

        /// <summary>
        /// arrActivePanel must have at least four entries, because indices 2 and 3 are used. With en
        /// false the panels get contextMenuStrip, and the three menu items are created again on
        /// every such call.
        /// </summary>
        public void DisableFields(bool en)
        {
            for (int i = 0; i < this.arrParPanel.Length; i++)
            {
                if (en == true)
                {
                    this.arrParPanel[i].ContextMenuStrip = null;
                }
                else
                {
                    this.arrParPanel[i].ContextMenuStrip = this.contextMenuStrip;
                }
                this.arrParPanel[i].Enabled = en;
            }

            if (en == true)
            {
                this.arrActivePanel[2].ContextMenuStrip = null;
            }
            else
            {
                this.arrActivePanel[2].ContextMenuStrip = this.contextMenuStrip;
            }
            this.arrActivePanel[2].Enabled = en;

            if (en == true)
            {
                this.arrActivePanel[3].ContextMenuStrip = null;
            }
            else
            {
                this.arrActivePanel[3].ContextMenuStrip = this.contextMenuStrip;



                // These items are created again on each call with en false. DropDown_Closed reads
                // tsSeparator.Owner, which stays null for a new separator until it is added to a
                // strip.
                this.tsSeparator = new ToolStripSeparator();


                tsMenuItemShowComposedSectionParAndValues = new ToolStripMenuItem();

				this.tsMenuItemSendSectionPar = new ToolStripMenuItem();
			}
            this.arrActivePanel[3].Enabled = en;

        }

        public void ShowComposedSectionParAndValues_Click(object sender, EventArgs e)
        {
            ShowComposedParametersAndValues();
        }

        private void ShowComposedParametersAndValues()
        {
            // An empty arrStr shows this message and then carries on. The join below adds nothing,
            // so a second box shows only the separator line.
            if (this.arrStr.Length < 1)
            {
                NRMessageBox.Show(BLL.Util.GetString((int)tString.BPEcomposedParameter1));
            }

            string str = "";
            bool fault = false;

            // Joins the parts with colons, so {"A","B","C"} gives "A:B:C". The first null part
            // ends the join and replaces the whole text with the BPEcomposedParameter2 message.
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
                    // When part i has no listed values, "(nothing)" is printed for an empty part
                    // and "(not in library)" for a part that has text.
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
                        // ind is the selected index of part i, taken from listCompParValues.
                        int ind = this.composedPar.listCompParValues[i];
                        for (int j = 0; j < arrList.Count; j++)
                        {
                            // A value gets "+ " when it is the selected one, or for every value
                            // when refVC.manageOnLibStored_ is not true. parValue must be a
                            // GuiByteArrayOrString, or the cast throws InvalidCastException.
                            bool selected = (j == ind) || (((GuiByteArrayOrString)this.arrParPanel[i].parValue).refVC.manageOnLibStored_ != true);
                            str += (selected ? "+ " : "  ");
                            str += arrList[j].ToString(); if (j != (arrList.Count - 1)) str += Environment.NewLine;
                        }
                        str += Environment.NewLine;
                    }
                    str += Environment.NewLine;
                }
                // Ends with the localized separator label followed by the current separator.
                str += Environment.NewLine + BLL.Util.GetString((int)tString.SeparatorEq) + this.composedPar.separator;
            }
            else
            {
                str = BLL.Util.GetString((int)tString.BPEcomposedParameter2);
            }
            NRMessageBox.Show(str);
        }

        /// <summary>
        /// While the menu is open a change of the composed value does not reach the section;
        /// DropDown_Closed hands it on again.
        /// </summary>
        private void contextMenuOpening_Handler(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((ParameterPanel)this.arrActivePanel[2]).ParameterValueChanged -= this.ParameterValueChanged_Received;
        }

        /// <summary>
        /// Removes the opening and closing handlers from the menu that owns tsSeparator, so they
        /// are not added up over repeated openings. Owner is null when the item is in no menu.
        /// </summary>
        private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ((ParameterPanel)this.arrActivePanel[2]).ParameterValueChanged += this.ParameterValueChanged_Received;
            // Both casts assume the owner is a ToolStripDropDownMenu; any other owning strip
            // throws InvalidCastException.
            if (null != this.tsSeparator.Owner)
            {
                ((ToolStripDropDownMenu)this.tsSeparator.Owner).Opening -= this.contextMenuOpening_Handler;
                ((ToolStripDropDownMenu)this.tsSeparator.Owner).Closed -= this.DropDown_Closed;
            }
        }
    }
}
