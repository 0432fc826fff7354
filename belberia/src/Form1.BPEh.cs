/*
 * Drives the BPEh part of the main form: it fills the configuration labels, switches acquisition,
 * deflection and monitor runs on and off, builds the tables tab and the two computation tabs at
 * run time, reacts to data coming back from the device, and puts translated text on the controls
 * from an XLIFF file. Show operations come in pairs, where an Asynch method hides the run button
 * and shows abort, and a Completed method parses the result and restores the buttons. The methods
 * share form state through fields such as isAcquiring, exitFromApplyingManually, BPEh_table_count
 * and the section counters, so the order of calls matters.
 */
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Diagnostics; // debug
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Resources;
using System.Management;
using Ionic.Zip;
using System.Drawing;
// custom lib
using ThreadMessaging;

namespace belberia {
    public partial class Form1 : System.Windows.Forms.Form, IMessageFilter {

        /**********************************************************************
         ***** Application section events management
         */

        // Show BPEh configuration values
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhShowConfigurationValues() {

            // sw ver, net sw ver, rev, sn name
            if (strBPEHver != null        && strBPEHver.Length        > 0) { BPEhSwVer.Text        = "SW Rev: " + strBPEHver;        } else { BPEhSwVer.Text        = "SW Rev."; }
            // An empty or null internal version clears this label completely. The other three
            // fields instead keep their bare prefix.
            if (strBPEHinternal != null   && strBPEHinternal.Length   > 0) { BPEhIntSwVer.Text     = "intSW Rev: " + strBPEHinternal; } else { BPEhIntSwVer.Text     = ""; }
            // An empty date still shows "Date: " with nothing after it, so the label keeps its
            // place in the strip.
            if (strBPEHdate != null       && strBPEHdate.Length       > 0) { BPEhRev.Text          = "Date: " + strBPEHdate;          } else { BPEhRev.Text          = "Date: "; }
            // The motor name is shown only when a serial number is present. Without a serial
            // number the motor label is cleared, even if a motor name is known.
            if (strBPEHserialnumber != null && strBPEHserialnumber.Length > 0) {
                BPEhSN.Text        = "Serial Number: " + strBPEHserialnumber;
                if (strBPEHmotorname != null && strBPEHmotorname.Length > 0) { 
                    // Example: serial "123" and motor name "M1" give "Serial Number: 123" and
                    // "Motor Name: M1". The same serial with an empty motor name leaves the motor
                    // label blank.
                    BPEhMotorName.Text = "Motor Name: " + strBPEHmotorname;   
                } else { BPEhMotorName.Text = ""; }
            } else { BPEhSN.Text        = "Serial Number: "; BPEhMotorName.Text = ""; }

            // exception management
            BPEhSwVer.BackColor        = Color.Transparent; BPEhSwVer.ForeColor        = Color.Black; BPEhSwVer.ToolTipText        = strBPEHverTTT;
            // Every label is first reset to the normal look and tooltip. This way a field that was
            // red on an earlier call goes back to normal once its exception string becomes null
            // again.
            BPEhIntSwVer.BackColor     = Color.Transparent; BPEhIntSwVer.ForeColor     = Color.Black; BPEhIntSwVer.ToolTipText     = strBPEHinternalTTT;
            BPEhRev.BackColor          = Color.Transparent; BPEhRev.ForeColor          = Color.Black; BPEhRev.ToolTipText          = strBPEHdateTTT;
            BPEhSN.BackColor           = Color.Transparent; BPEhSN.ForeColor           = Color.Black; BPEhSN.ToolTipText           = strBPEHserialnumberTTT;
            // The motor name label has a fixed tooltip and no exception branch below, so it never
            // turns red.
            BPEhMotorName.BackColor    = Color.Transparent; BPEhMotorName.ForeColor    = Color.Black; BPEhMotorName.ToolTipText    = "Motor Name";
            // Any non-null exception string counts, even an empty one. It turns the label
            // IndianRed with white text and replaces the tooltip with the exception text.
            if (strBPEHverException != null) {
                BPEhSwVer.BackColor = Color.IndianRed; BPEhSwVer.ForeColor = Color.White; BPEhSwVer.ToolTipText = strBPEHverException;
            }
            // Works like the software version check: a non-null internal version exception
            // overrides the tooltip set just above.
            if (strBPEHinternalException != null) {
                BPEhIntSwVer.BackColor = Color.IndianRed; BPEhIntSwVer.ForeColor = Color.White; BPEhIntSwVer.ToolTipText = strBPEHinternalException;
            }
            // A date exception marks the date label (BPEhRev) rather than a label named after the
            // date.
            if (strBPEHdateException != null) {
                BPEhRev.BackColor =  Color.IndianRed; BPEhRev.ForeColor =  Color.White; BPEhRev.ToolTipText =  strBPEHdateException;
            }
            // A serial number exception marks only the serial label. The motor name label next to
            // it keeps its normal look.
            if (strBPEHserialnumberException != null) {
                BPEhSN.BackColor = Color.IndianRed; BPEhSN.ForeColor = Color.White; BPEhSN.ToolTipText = strBPEHserialnumberException;
            }

        } // BPEhShowConfigurationValues

        // Sel default parameter page to avoid out-of-range
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectOutOfRangeTabPage ( ) {
            // Pages with an index above BPEh_check_tablesInstanced go back to page 0. Example: one
            // table instanced and page 2 selected gives page 0, while page 1 stays selected
            // because the test is strictly greater than.
            if (tabControl2.SelectedIndex > BPEh_check_tablesInstanced) {
                tabControl2.SelectedIndex = 0;
            }
        }

        // No never show highlight
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhNoHighlight() {
        }

        // Commands enabled (when a section is present)
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhCommandsEnabled (bool en) {
            // A zero BPEh_check_cmd overrides the caller: the command panel stays disabled even
            // when en is true.
            if (BPEh_check_cmd == 0) { en = false; }
            // The section mask is applied on every call, before the command panel is enabled or
            // disabled.
            SectionsMask(tActiveSection.ASebph);
            // BPEhConfigVisible always disables this panel, so this method is the place that can
            // turn it back on.
            respCustomerCommands.Enable(en);
            // The handler is removed before it is added again. With normal event semantics this
            // keeps exactly one BPEhSendCommand subscription, however many times this method is
            // called.
            respCustomerCommands.SendData_to_device -= new DataToDeviceSendEventHandler(BPEhSendCommand);
            // After this line, each send request raised by the command panel reaches
            // BPEhSendCommand once.
            respCustomerCommands.SendData_to_device += new DataToDeviceSendEventHandler(BPEhSendCommand);
        }

        /// <summary>
        /// Shows or hides the whole set of enhanced monitor controls together, then puts the form
        /// back to its standard size and the graphic layout back to its default rows, panels and
        /// selector offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhEnhancedMonitorVisible(bool vis) {
            // The menu, the graph and the second Y selector follow vis together with the buttons
            // below. Leaving one out would leave a stray control on screen.
            menuEnhMon.Visible = vis;
            graphDisplayControl.Visible = vis;
            comboBoxSelectY2.Visible = vis;
            this.cmdBPEhMonitorStartEnhMon.Visible = vis;
            this.cmdMonitorStop.Visible = vis;
            this.txtboxDelayDisp.Visible = vis;
            this.txtboxStopAfter.Visible = vis;
            this.NBPEhMonitorZoomIn.Visible = vis;
            this.NBPEhMonitorZoomOut.Visible = vis;
            this.NBPEhMonitorAutoscale.Visible = vis;
            this.NBPEhMonitorRegen.Visible = vis;
            this.NBPEhMonitorLayout.Visible = vis;
            this.NBPEhMonitorLayoutPrevious.Visible = vis;
            this.NBPEhMonitorLayoutNext.Visible = vis;
            this.NBPEhMonitorLayoutEdit.Visible = vis;
            this.NBPEhMonitorLayoutSave.Visible = vis;
            this.NBPEhMonitorPointEdit.Visible = vis;
            this.NBPEhMonitorPointSave.Visible = vis;
            this.NBPEhMonitorPointLoad.Visible = vis;
            this.NBPEhMonitorInputOutputEdit.Visible = vis;
            this.NBPEhMonitorInputOutputSave.Visible = vis;
            this.NBPEhMonitorInputOutputLoad.Visible = vis;
            this.NBPEhMonitorCommandsEdit.Visible = vis;
            this.NBPEhMonitorCommandsSave.Visible = vis;
            this.NBPEhMonitorCommandsLoad.Visible = vis;
            // The resize and the graphic defaults below run whether vis is true or false, so
            // hiding the monitor also resets the layout.
            formResize(stdFormWidth, stdFormHeight);
            // These three cdtGraphic defaults are written on every call, not only when the monitor
            // becomes visible.
            cdtGraphic.graphicsRowForDefault = 18;
            cdtGraphic.graphicsPanelsForDefault = 10;
            cdtGraphic.ySelectorGuiRowOfs = 3;
        }

        // form resize disable
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormResizeDisable() {
            // Raises the isInResize flag. It stays raised until FormResizeResume is called, so the
            // two calls must be paired.
            isInResize = true;
        }

        // form resize resume
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormResizeResume() {
            // Lowers the isInResize flag that FormResizeDisable raised. Calling it without a
            // matching disable simply leaves the flag false.
            isInResize = false;
        }

        // BPEhMonitorLayoutStartStopToggle
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhMonitorLayoutStartStopToggle() {
            // This toggle reads its state from the isAcquiring field. The acquisition and
            // deflection toggles below read theirs from the colour of a status label instead.
            if (isAcquiring) {
                // Stopping restores the status and button colours so that the next call sees the
                // idle look.
                statusBPEhMon.BackColor = Control.DefaultBackColor;
                cmdBPEhMonitorStart.BackColor = Color.Transparent;
                cmdBPEhMonitorStart.ForeColor = Color.Black;
                isAcquiring = false;
                // cdtGraphic has its own isAcquiring flag, and it is kept equal to the form's flag
                // in both branches.
                cdtGraphic.isAcquiring = false;
                // "EOT" is written to the command StopFlag to ask the running command loop to end.
                // It is set only when stopping.
                cmd.StopFlag = "EOT";
                tBPEhMonitorStop.Text = "Stopped.";
            } else {
                // Starting clears any earlier "Stopped." text and marks the status label and
                // button red.
                tBPEhMonitorStop.Text = "";
                statusBPEhMon.BackColor = Color.IndianRed;
                isAcquiring = true;
                cdtGraphic.isAcquiring = true;
                cmdBPEhMonitorStart.BackColor = Color.IndianRed;
                cmdBPEhMonitorStart.ForeColor = Color.White;
                // lastMainWork is reset to 0 on every start, so each run begins from a fresh
                // value.
                cdtGraphic.lastMainWork = 0;
            }
        } // BPEhMonitorLayoutStartStopToggle

        // BPEhAcqMomStartStopToggle
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhAcqMomStartStopToggle() {
            // The colour of the status label is the on/off state here: a red label means an
            // acquisition is running.
            WinColors winColor = new WinColors(statusBPEhAcqMom.BackColor);
            // Only the colour that WinColors classifies as Red counts as running. Any other
            // colour, including the default back colour, starts a new run.
            if (winColor.WinColor == tWinColors.Red) {
                statusBPEhAcqMom.BackColor = Control.DefaultBackColor;
                cmdBPEhAcqMom.BackColor = Color.Transparent;
                cmdBPEhAcqMom.ForeColor = Color.Black;
                isAcquiring = false;
                // The monitor operations are stopped before the worker is cancelled. CancelAsync
                // only sets a pending flag, so the worker ends only when it next checks that flag.
                BPEhMonitorOperationsBrutalStop();
                backgroundWorkerAcq.CancelAsync();
                tBPEhAcqMomStop.Text = "Stopped.";

            } else {
                // The start path paints the status red first. That red is what the next call reads
                // to decide on the stop path.
                tBPEhAcqMomStop.Text = "";
                statusBPEhAcqMom.BackColor = Color.IndianRed;
                isAcquiring = true;
                cmdBPEhAcqMom.BackColor = Color.IndianRed;
                cmdBPEhAcqMom.ForeColor = Color.White;
                // The start time is taken from the stopwatch sw in milliseconds just before the
                // run starts.
                lastAcquireOrDeflect_Tick = sw.ElapsedMilliseconds;
                // The weight-computation tab is passed here. The deflection toggle below passes
                // DeflectionCompute to the same BPEhAcqStart.
                BPEhAcqStart(tDeviceTab.WeightCompute);
            }
        } // BPEhAcqMomStartStopToggle

        // BPEhDeflectionStartStopToggle
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhDeflectionStartStopToggle() {
            // Works like the acquisition toggle, but its state comes from the deflection status
            // label. The two toggles therefore keep separate red/idle states while sharing
            // isAcquiring and backgroundWorkerAcq.
            WinColors winColor = new WinColors(statusBPEhDeflection.BackColor);
            if (winColor.WinColor == tWinColors.Red) {
                statusBPEhDeflection.BackColor = Control.DefaultBackColor;
                cmdBPEhDeflection.BackColor = Color.Transparent;
                cmdBPEhDeflection.ForeColor = Color.Black;
                // Both toggles share backgroundWorkerAcq, so stopping a deflection also cancels
                // whatever that worker is running.
                isAcquiring = false;
                BPEhMonitorOperationsBrutalStop();
                backgroundWorkerAcq.CancelAsync();
                tBPEhDeflectionStop.Text = "Stopped.";

            } else {
                tBPEhDeflectionStop.Text = "";
                statusBPEhDeflection.BackColor = Color.IndianRed;
                isAcquiring = true;
                cmdBPEhDeflection.BackColor = Color.IndianRed;
                cmdBPEhDeflection.ForeColor = Color.White;
                // The deflection start writes the same lastAcquireOrDeflect_Tick field as the
                // acquisition start, so the later of the two starts wins.
                lastAcquireOrDeflect_Tick = sw.ElapsedMilliseconds;
                BPEhAcqStart(tDeviceTab.DeflectionCompute);
            }
        } // BPEhDeflectionStartStopToggle


        /// <summary>
        /// Shows or hides the configuration save and abort controls and the command panel. The
        /// command panel is always left disabled here, whatever vis is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhConfigVisible (bool vis) {
            // The chained assignment gives the save button and the save menu item the same
            // visibility.
            this.BPEhParameterSave.Visible        = this.menuSaveSettingsBPEh.Visible           = vis;
            this.BPEhParameterOperationAbort.Visible = vis;
            this.respCustomerCommands.Visible     = vis;
            // The panel is disabled even when vis is true. BPEhCommandsEnabled must be called
            // afterwards to enable it.
            this.respCustomerCommands.Enable(false);
        }

        // Generics BPEh Show

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhShowGenericAsynch ( tBPEhShowOperation choice ) {
            // The run button is hidden and abort shown for the length of the operation.
            // BPEhShowGenericCompleted reverses both, so each call here needs a matching Completed
            // call.
            this.BPEhShowRun.Visible = false;
            this.cmdBPEhParameterOperationAbort.Visible = true;
            // Only a Config show turns on parsing of the active editor text. The Completed call
            // turns it off again for every choice.
            if (choice == tBPEhShowOperation.Config) { 
                respondBPEh.ParseTextEditorActiveText = true;
                // Both Config and Tables clear the pending monitor command and the question prefix
                // before the refresh. Any other choice keeps them.
                BPEhMonitorCommand = null; BPEquestion = "";
            }
            if (choice == tBPEhShowOperation.Tables) {
                BPEhMonitorCommand = null; BPEquestion = "";
            }

            // The refresh runs last, after the visibility and parse flags have been set.
            BPEhRefreshOnOperation();
        }

        /// <summary>
        /// Ends a show operation. For Config it parses the received text into the configuration
        /// fields, then in every case it puts the monitor back to idle and restores the run and
        /// abort buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhShowGenericCompleted ( tBPEhShowOperation choice ) {

            // The config text is parsed only when byteBuffer holds data. An empty buffer skips
            // parsing and the label update but still runs the reset steps below.
            if (choice == tBPEhShowOperation.Config && byteBuffer.Length > 0) {
                // If buffer is not zero parse
                respondBPEh.Parse(this.richTextBoxConfig.Text);
                // Strings longer than 20 characters lose their last 20. Example: a 25-character
                // value keeps its first 5 characters, while a value of 20 characters or fewer is
                // left as it is.
                if (thePeopleHaveChosen.Length > 20) { this.thePeopleHaveChosen = thePeopleHaveChosen.Substring(0, thePeopleHaveChosen.Length - 20); }
                // The labels are refreshed only after parsing, so they show the values just read.
                this.BPEhShowConfigurationValues();
            }
            // The reset steps run whatever the choice, which puts the state back even after a
            // Tables show or an empty buffer.
            BPEhMonitorSetOperation = tBPEhMonitorOperations.DIspIdle;
            BPEhMonitorCommand      = null;
            respondBPEh.ParseTextEditorActiveText = false;

            // This undoes the button swap made by BPEhShowGenericAsynch.
            this.BPEhShowRun.Visible = true;
            this.cmdBPEhParameterOperationAbort.Visible = false;

        } // BPEhShowGenericCompleted

        // BPEhTablesInit
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhTablesInit() {
            // Builds the first tables page in code: a new page, a grid and its editing controls.
            // The fields are cleared to null first and then replaced with new controls.
            this.tabTables = new System.Windows.Forms.CustomPage();
            this.tableGrid_1 = null;
            this.BPEh_table1_label1Old = null;
            this.BPEh_table1_comboBoxDataOld = null;
            this.flipDataGridComboBox1 = null;
            this.BPEh_table1_columnsComboOld = null;
            this.tableToDataGridComboBox1 = null;
            this.dataGridToTableComboBox1 = null;

            //
            // tabTables
            // 
            this.tabTables.Location = new System.Drawing.Point(4, 4);
            // The page caption is "1", and its AccessibleName is set to "Table_1" at the end of
            // this method.
            this.tabTables.Name = "tabTables";
            this.tabTables.Size = new System.Drawing.Size(1040, 493);
            // The page is given tab index 0.
            this.tabTables.TabIndex = 0;
            this.tabTables.Text = "1";
            this.tabTables.UseVisualStyleBackColor = true;
            // 
            // tableGrid_1
            // 
            this.tableGrid_1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.tableGrid_1)).BeginInit();
            // Users cannot add or delete rows through the grid itself, and row heights stay fixed.
            // Columns can still be resized.
            this.tableGrid_1.AllowUserToAddRows = false;
            this.tableGrid_1.AllowUserToDeleteRows = false;
            this.tableGrid_1.AllowUserToResizeColumns = true;
            this.tableGrid_1.AllowUserToResizeRows = false;
            // Odd rows use a light steel blue background. The style object is a shared form field,
            // so changing it later affects every grid that uses it.
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tableGrid_1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            // Column headers size themselves to fit their text.
            this.tableGrid_1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableGrid_1.Location = new System.Drawing.Point(0, 27);
            this.tableGrid_1.MultiSelect = false;
            this.tableGrid_1.Name = "tableGrid_1";
            // The row header style aligns text to the right, uses system colours and wraps long
            // text.
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.tableGrid_1.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.tableGrid_1.Size = new System.Drawing.Size(789, 466);
            this.tableGrid_1.TabIndex = 1;
            // Five grid events are wired here: default values for new rows, header clicks, cell
            // validation, row deletion, and value changes. Value changes go to BPEhTable_Modified.
            this.tableGrid_1.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.BPEhTable_DefaultValuesNeeded);
            this.tableGrid_1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.BPEhTable_ColumnHeaderMouseClick);
            this.tableGrid_1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.BPEhTable_CellValidating);
            this.tableGrid_1.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.BPEhTable_UserDeletingRow);
            this.tableGrid_1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.BPEhTable_Modified);
            // 
            // BPEh_table1_label1Old
            // 
            this.BPEh_table1_label1Old = this.CreateLabel(this);
            // The label is made by the form's CreateLabel helper and then placed at the top left
            // of the page.
            this.BPEh_table1_label1Old.Location = new System.Drawing.Point(3, 6);
            this.BPEh_table1_label1Old.Text = "Table 1:";
            // 
            // BPEh_table1_comboBoxDataOld
            // 
            this.BPEh_table1_comboBoxDataOld = this.CreateComboBx(this);
            this.BPEh_table1_comboBoxDataOld.Name = "comboBoxData";
            this.BPEh_table1_comboBoxDataOld.Size = new System.Drawing.Size(321, 21);
            // The selector holds only the acquisition moment entry, so index 0 is its only valid
            // selection.
            this.BPEh_table1_comboBoxDataOld.Items.AddRange(new object[] { "Acquisition and Calculation Moment" });
            this.BPEh_table1_comboBoxDataOld.BackColor = WinColors.YellowBackground;
            // The selection is set to index 0 before the change handler is attached on the next
            // line, so this first selection does not call BPEhTableName_SelectedValueChanged.
            this.BPEh_table1_comboBoxDataOld.SelectedIndex = 0;
            this.BPEh_table1_comboBoxDataOld.SelectedValueChanged += new System.EventHandler(this.BPEhTableName_SelectedValueChanged);
            // 
            // flipDataGridComboBox1
            // 
            this.flipDataGridComboBox1 = this.CreateButton(this);
            // The flip button sits near the right edge at a slightly negative Y. The grid starts
            // at Y 27.
            this.flipDataGridComboBox1.Location = new System.Drawing.Point(583, -8);
            this.flipDataGridComboBox1.Size = new System.Drawing.Size(202, 27);
            this.flipDataGridComboBox1.Text = "⇆";
            // A click runs BPEhFlipVertical.
            this.flipDataGridComboBox1.Click += new System.EventHandler(this.BPEhFlipVertical);
            this.flipDataGridComboBox1.Visible = true;
            // 
            // BPEh_table1_columnsComboOld
            // 
            this.BPEh_table1_columnsComboOld = this.CreateComboBx(this);
            // The columns combo holds one semicolon-separated header line. Selecting it calls the
            // same BPEhTable_Modified handler as a cell change in the grid.
            this.BPEh_table1_columnsComboOld.Name = "comboBoxColumns";
            this.BPEh_table1_columnsComboOld.Size = new System.Drawing.Size(620, 21);
            this.BPEh_table1_columnsComboOld.Items.AddRange(new object[] {
            "ID; Angle; Mom1; Mom2; Mom3; Mom4; Mom5"});
            this.BPEh_table1_columnsComboOld.BackColor = WinColors.YellowBackground;
            this.BPEh_table1_columnsComboOld.SelectedIndex = 0;
            // The handler is attached after SelectedIndex is set, so the first selection does not
            // count as a change.
            this.BPEh_table1_columnsComboOld.SelectedValueChanged += new System.EventHandler(this.BPEhTable_Modified);
            // 
            // tableToDataGridComboBox1
            // 
            this.tableToDataGridComboBox1 = this.CreateButton(this);
            // This button is given no Location here, unlike the reverse-direction button below.
            this.tableToDataGridComboBox1.Size = new System.Drawing.Size(341, 27);
            this.tableToDataGridComboBox1.Text = "Below on the screen viewer, from spreadsheed to table ⇮";
            // A click on this button runs BPEhTablesToDataGridView.
            this.tableToDataGridComboBox1.Click += new System.EventHandler(this.BPEhTablesToDataGridView);
            // 
            // dataGridToTableComboBox1
            // 
            this.dataGridToTableComboBox1 = this.CreateButton(this);
            this.dataGridToTableComboBox1.Location = new System.Drawing.Point(0, -8);
            this.dataGridToTableComboBox1.Size = new System.Drawing.Size(341, 27);
            this.dataGridToTableComboBox1.Text = "For evaluation: From table to screen viewer ⇯";
            // A click runs BPEhTablesFromDataGridViewNoSave, which is a different method from the
            // save variant that BPEhShowTablesCompleted calls.
            this.dataGridToTableComboBox1.Click += new System.EventHandler(this.BPEhTablesFromDataGridViewNoSave);
            // All controls are added to the page before EndInit closes the grid's BeginInit
            // bracket.
            this.tabTables.Controls.Add(this.tableGrid_1);
            this.tabTables.Controls.Add(this.BPEh_table1_label1Old);
            this.tabTables.Controls.Add(this.BPEh_table1_comboBoxDataOld);
            this.tabTables.Controls.Add(this.flipDataGridComboBox1);
            this.tabTables.Controls.Add(this.BPEh_table1_columnsComboOld);
            this.tabTables.Controls.Add(this.dataGridToTableComboBox1);
            this.tabTables.Controls.Add(this.tableToDataGridComboBox1);
            ((System.ComponentModel.ISupportInitialize)(this.tableGrid_1)).EndInit();
            // One table is instanced. The table and tab counters start at -1, which means no table
            // has been read yet.
            this.BPEh_tables_instanced = 1;
            this.BPEh_tab_count = -1;
            // BPEh_check_tablesInstanced = 1 is the limit that SelectOutOfRangeTabPage uses and
            // the condition BPEhShowTablesCompleted tests before touching tableGrid_1.
            this.BPEh_check_tablesInstanced = 1;
            this.checkBPEhTablesPresence = 0;
            this.BPEh_table_count = -1;
            // The parameter array dimension for this grid is set to 12.
            this.tableDataGridView_1DimOfParArray = 12;
            this.tabTables.AccessibleName = "Table_1";
        }

        // BPEhAcqMomInitGUI
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhAcqMomInitGUI() {
            // This counter is shared with BPEhDeflectionInitGUI. Its value after the increment
            // decides whether the label loop below runs.
            BPEherParGuiSections++;
            // Layout is suspended on each container, and the data grid is put inside a BeginInit
            // bracket. Each one is resumed or ended in the same order at the end of the method.
            this.tabAcqMom.SuspendLayout();
            this.BPEhAcqMomLabelApplyTableValues.SuspendLayout();
            this.BPEhMonitorFeedback.SuspendLayout();
            this.BPEhAcqMomInputTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BPEhAcqMomData)).BeginInit();
            // noteIndexEncoder is set to 2 for this tab. The deflection tab sets noteIndexGap0 in
            // the same way.
            this.noteIndexEncoder = 2;

            // 
            // tabAcqMom
            // 
            this.tabAcqMom.Location = new System.Drawing.Point(4, 4);
            this.tabAcqMom.Name = "tabAcqMom";
            // The page is 1173 by 516 pixels with tab index 25. The deflection page uses the same
            // size with index 26.
            this.tabAcqMom.Size = new System.Drawing.Size(1173, 516);
            this.tabAcqMom.TabIndex = 25;
            this.tabAcqMom.Text = "Acquisition and Calculation Moment";
            this.tabAcqMom.UseVisualStyleBackColor = true;
            this.tabAcqMom.ToolTipText = "Acquisition and Calculation Moment";
            //
            // creates first row and column labels
            //
            this.labelsGraphicMode2or1Acqmom = new System.Windows.Forms.CustomLabel[BPEh_AcqMom_1stColLabel];
            // The loop runs only when this is the first GUI section to be initialised, that is,
            // when the shared counter has just gone from 0 to 1.
            if (BPEherParGuiSections == 1) {
                for (int ix = 0; ix < BPEh_AcqMom_1stColLabel; ix++) {
                    CustomLabel label1 = new CustomLabel();
                    label1.AutoSize = true;
                    // Each label starts at its table position. A non-zero top margin then moves it
                    // down by that amount. Example: a point at (10, 40) with margin 5 ends at (10,
                    // 45).
                    label1.Location = new System.Drawing.Point(BPEh_AcqMom_1stColLabelPt[ix].X, BPEh_AcqMom_1stColLabelPt[ix].Y);
                    label1.Name = "label1";
                    if (BPEh_AcqMom_1stColLabelTopMarginAdd[ix] != 0) {
                        label1.Location = new System.Drawing.Point(BPEh_AcqMom_1stColLabelPt[ix].X,
                                                                   BPEh_AcqMom_1stColLabelPt[ix].Y + BPEh_AcqMom_1stColLabelTopMarginAdd[ix]);
                    }
                    // Right-aligned labels use the row width and row height. The others use the
                    // row height as their width and the column height as their height.
                    if (BPEh_AcqMom_1stColLabelDrawMode[ix] == tStrDrawMode.RuleDrawRight) {
                        label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        label1.Size = new System.Drawing.Size(BPEh_AcqMom_1stColLabelRowWidth,
                                                              BPEh_AcqMom_1stColLabelRowHeight);
                    } else {
                        label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        label1.Size = new System.Drawing.Size(BPEh_AcqMom_1stColLabelRowHeight,
                                                              BPEh_AcqMom_1stColLabelColumnHeight);
                                                              // difference between Row and Column h/w
                    }
                    // A MonitSec value of 0 gives a WhiteSmoke background. Any other value gives
                    // Gainsboro, so the two kinds of row can be told apart.
                    if (BPEh_AcqMom_1stColLabelMonitSec[ix] == 0) {
                        label1.BackColor = System.Drawing.Color.WhiteSmoke;
                    } else {
                        label1.BackColor = System.Drawing.Color.Gainsboro;
                    }
                    label1.Text = BPEh_AcqMom_1stColLabelTitle[ix];
                    label1.ForeColor = System.Drawing.Color.Black;
                    // Each label is added to the tab and also stored by index, so other code can
                    // reach it later through the array.
                    tabAcqMom.Controls.Add(label1);
                    this.labelsGraphicMode2or1Acqmom[ix] = label1;
                }
            }
            // 
            // BPEhAcqMomLabelApplyTableValues
            // 
            this.BPEhAcqMomLabelApplyTableValues = new System.Windows.Forms.CustomLabel();
            // The apply-values label and the three panels below are placed and then hidden. Other
            // code has to show them.
            this.BPEhAcqMomLabelApplyTableValues.Hide();
            //
            // BPEhMonitorFeedback
            //
            this.BPEhMonitorFeedback.Location = new System.Drawing.Point(0, 130);
            this.BPEhMonitorFeedback.Hide();
            //
            // BPEhAcqMomInputTable
            //
            this.BPEhAcqMomInputTable.Location = new System.Drawing.Point(0, 0);
            this.BPEhAcqMomInputTable.Hide();
            //
            // BPEhAcqMomData
            //
            this.BPEhAcqMomData.Location = new System.Drawing.Point(387, 0);
            this.BPEhAcqMomData.Hide();

            // initACQMOM records that this tab has been built. It is set before layout resumes.
            initACQMOM = true;
            // ResumeLayout(false) re-enables layout without forcing an immediate layout pass.
            this.tabAcqMom.ResumeLayout(false);
            this.BPEhAcqMomLabelApplyTableValues.ResumeLayout(false);
            this.BPEhMonitorFeedback.ResumeLayout(false);
            this.BPEhAcqMomInputTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BPEhAcqMomData)).EndInit();
        }

        // BPEhAcqMomInitJson
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhAcqMomInitJson() {
            // Only counts one more JSON section. BPEhShowTablesCompleted compares this count with
            // BPEherParDataJSONsections to decide when to refresh.
            BPEherParJSONsections++;
        }

        // BPEhDeflectionInitGUI
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhDeflectionInitGUI() {
            // This increments the same counter as BPEhAcqMomInitGUI. If that method already ran,
            // the counter reaches 2 here and the label loop below is skipped, leaving the
            // deflection array with null entries.
            BPEherParGuiSections++;
            this.tabDeflection.SuspendLayout();
            this.BPEhDeflectionLabelApplyTableValues.SuspendLayout();
            this.BPEhMonitorFeedbackDeflection.SuspendLayout();
            this.BPEhDeflectionInputTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BPEhDeflectionData)).BeginInit();
            // noteIndexGap0 is set to 2 for this tab, just as noteIndexEncoder is set to 2 for the
            // acquisition tab.
            this.noteIndexGap0 = 2;

            // 
            // tabDeflection
            // 
            this.tabDeflection.Location = new System.Drawing.Point(4, 4);
            this.tabDeflection.Name = "tabDeflection";
            this.tabDeflection.Size = new System.Drawing.Size(1173, 516);
            this.tabDeflection.TabIndex = 26;
            this.tabDeflection.Text = "Rotor Gap Deflection";
            this.tabDeflection.UseVisualStyleBackColor = true;
            this.tabDeflection.ToolTipText = "Rotor Gap Deflection";
            //
            // tabDeflection: creates first row and column labels
            //
            this.labelsGraphicMode6Deflection = new System.Windows.Forms.CustomLabel[BPEh_Deflection_1stColLabel];
            if (BPEherParGuiSections == 1) {
                for (int ix = 0; ix < BPEh_Deflection_1stColLabel; ix++) {
                    CustomLabel label1 = new CustomLabel();
                    label1.AutoSize = true;
                    // The position is the table point plus the optional top margin, computed the
                    // same way as for the acquisition labels.
                    label1.Location = new System.Drawing.Point(BPEh_Deflection_1stColLabelPt[ix].X, BPEh_Deflection_1stColLabelPt[ix].Y);
                    label1.Name = "label1";
                    if (BPEh_Deflection_1stColLabelTopMarginAdd[ix] != 0) {
                        label1.Location = new System.Drawing.Point(BPEh_Deflection_1stColLabelPt[ix].X,
                                                                   BPEh_Deflection_1stColLabelPt[ix].Y + BPEh_Deflection_1stColLabelTopMarginAdd[ix]);
                    }

                    if (BPEh_Deflection_1stColLabelDrawMode[ix] == tStrDrawMode.RuleDrawRight) { // JUST BECAUSE "2" IS THE LARGEST STRING LEN
                        label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        // Inside this branch the condition is already RuleDrawRight, so the
                        // ternary always takes 19 and the width is 160 - 19 = 141.
                        label1.Size = new System.Drawing.Size(160 - (BPEh_Deflection_1stColLabelDrawMode[ix] == tStrDrawMode.RuleDrawRight ? 19 : 2), BPEh_Deflection_1stColLabelRowHeight);
                    } else {
                        // Left-aligned labels are 80 pixels wide, or 100 when they have a top
                        // margin, and always 18 pixels tall.
                        int horizontalHigh = 80;
                        if (BPEh_Deflection_1stColLabelTopMarginAdd[ix] != 0) {
                            horizontalHigh = 100;
                        }
                        label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        label1.Size = new System.Drawing.Size(horizontalHigh, 18);
                    }
                    // Zero MonitSec rows get WhiteSmoke and all other rows Gainsboro, as on the
                    // acquisition tab.
                    if (BPEh_Deflection_1stColLabelMonitSec[ix] == 0) {
                        label1.BackColor = System.Drawing.Color.WhiteSmoke;
                    } else {
                        label1.BackColor = System.Drawing.Color.Gainsboro;
                    }
                    label1.Text = BPEh_Deflection_1stColLabelTitle[ix];
                    label1.ForeColor = System.Drawing.Color.Black;
                    tabDeflection.Controls.Add(label1);
                    this.labelsGraphicMode6Deflection[ix] = label1;
                }
            }
            //
            // BPEhDeflectionLabelApplyTableValues
            // 
            this.BPEhDeflectionLabelApplyTableValues = new System.Windows.Forms.CustomLabel();
            this.BPEhDeflectionLabelApplyTableValues.Hide();
            //
            // BPEhMonitorFeedbackDeflection
            //
            this.BPEhMonitorFeedbackDeflection.Location = new System.Drawing.Point(0, 130);
            this.BPEhMonitorFeedbackDeflection.Hide();
            // 
            // BPEhDeflectionInputTable
            // 
            this.BPEhDeflectionInputTable.Location = new System.Drawing.Point(0, 0);
            this.BPEhDeflectionInputTable.Hide();
            // 
            // BPEhDeflectionData
            // 
            this.BPEhDeflectionData.Location = new System.Drawing.Point(387, 0);
            this.BPEhDeflectionData.Hide();

            // initDEFLECTION records that the deflection tab has been built. The layout resumes
            // below follow the same order as the suspends above.
            initDEFLECTION = true;
            this.tabDeflection.ResumeLayout(false);
            this.BPEhDeflectionLabelApplyTableValues.ResumeLayout(false);
            this.BPEhMonitorFeedbackDeflection.ResumeLayout(false);
            this.BPEhDeflectionInputTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BPEhDeflectionData)).EndInit();
        }

        // BPEhDeflectionInitJson
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhDeflectionInitJson() {
            // Adds one section to the JSON section count that BPEhShowTablesCompleted checks, in
            // the same way as BPEhAcqMomInitJson.
            BPEherParJSONsections++;
        }

        // Show tables operation Show
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhShowTablesAsynchJson() {
            // The flag is cleared before the points show starts, so the extra
            // ShowWPCpointsAsynchJson runs only once for each time the flag is set.
            if (readModeIsRetrieveAndDisplayInactiveTabpage) {
                this.readModeIsRetrieveAndDisplayInactiveTabpage = false;
                // ShowWPCpoints
                ShowWPCpointsAsynchJson();
            }
            // The same button swap as in BPEhShowGenericAsynch. BPEhShowTablesCompleted is what
            // makes the run button visible again.
            this.BPEhShowRun.Visible = false;
            this.cmdBPEhParameterOperationAbort.Visible = true;
            // Clears the modified flag of BPEh_table5 before new data arrives.
            BPEh_table5.isModified = false;
            // Starting at 0 means OnTablesDeviceData accepts only data whose SectionIndex is 0.
            BPEh_table_count = 0;
            // Example: with one table instanced, ate_a_response becomes 2. BPEhShowTablesCompleted
            // sets it back to 0.
            ate_a_response = BPEh_tables_instanced + 1;
            BPEquestion = "Received: ";
            // The refresh runs after the counters and the "Received: " prefix are set.
            BPEhRefreshOnOperation();
        }

        // Show tables operation Completed
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhShowTablesCompleted() {
            // lastSelectedVal stays true unless one table is instanced. In that case it records
            // whether the grid or the columns combo had a dirty current row, and this later
            // decides whether the grid view is reset.
            bool lastSelectedVal = true;
            if (BPEh_check_tablesInstanced == 1) {
                lastSelectedVal = tableGrid_1.IsCurrentRowDirty || BPEh_table1_columnsCombo.IsCurrentRowDirty;
                BPEh_table1_columnsCombo.IsCurrentRowDirty = false;
                // The current cell and row selection are cleared before the table is rebuilt, so
                // no stale selection remains on the grid.
                tableGrid_1.CurrentCell = null;
                if (tableGrid_1.CurrentRow != null) { tableGrid_1.CurrentRow.Selected = false; }
                // exitFromApplyingManually is raised around the programmatic changes to the grid
                // and combos, and lowered after each block. The method ends with it false.
                this.exitFromApplyingManually = true;
                flipDataGridComboBox1.Enabled = true;
            }

            // The grid and its two combos are rebuilt from the "AcqMom" table data.
            BPEher_tablesBuild("AcqMom", tableGrid_1, BPEh_table1_comboBoxData, BPEh_table1_columnsCombo);
            exitFromApplyingManually = false;
            // The count is reset to 0 just before the check, so the branch runs whenever
            // BPEh_tab_count is 0 or less. BPEhTablesInit sets it to -1.
            BPEh_table_count = 0;
            if (BPEh_table_count >= BPEh_tab_count) {
                this.BPEhShowRun.Visible = true;
                this.BPEhShowRun.Enabled = true;
                this.cmdBPEhParameterOperationAbort.Visible = false;
                // One more data section is counted as finished. The refresh runs only once the
                // finished count reaches the number of JSON sections registered by the InitJson
                // methods.
                BPEherParDataJSONsections++;
                if (BPEherParDataJSONsections >= BPEherParJSONsections) {
                    BPEhRefreshOnOperation();
                }
            }
            exitFromApplyingManually = true;
            // The data combo shows the deflection name when it is flipped and the acquisition
            // moment name otherwise.
            BPEh_table1_comboBoxData.SelectedItem = BPEh_table1_comboBoxData.IsFlipped ? "Rotor Gap Deflection" : "Acquisition and Calculation Moment";
            BPEh_table1_comboBoxData.CurrentColName = BPEh_table1_comboBoxDataCurrentTableName;
            exitFromApplyingManually = false;
            // Rows.Count minus one is the number offered in the prompt. Example: 5 grid rows give
            // 4, and fewer than 2 rows skip the prompt entirely.
            int i100 = tableGrid_1.Rows.Count - 1;
            if (i100 > 0) {
                if (MessageBox.Show("Spreadsheed rows counted " + i100 + "?", "Spreadsheed controller", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK) {
                    // Only OK copies the grid back into the table data. Cancel leaves the table as
                    // it is.
                    BPEhTablesFromDataGridView(tableGrid_1, false); // refresh table view
                }
            }

            if (BPEh_check_tablesInstanced == 1) {
                // The view is reset only when nothing was dirty before the rebuild. It scrolls so
                // that the second-to-last row is at the top, for example row index 8 of 10 rows.
                if (!lastSelectedVal) {
                    if (tableGrid_1.Rows.Count > 1) {
                        tableGrid_1.FirstDisplayedCell = tableGrid_1.Rows[tableGrid_1.Rows.Count-2].Cells[0];
                    }
                    tableGrid_1.CurrentCell = null;
                    if (tableGrid_1.CurrentRow != null) { tableGrid_1.CurrentRow.Selected = false; }
                }
            }
            // The table data is written back into the grid and the grid is redrawn whatever the
            // user chose in the prompt.
            BPEhTablesToDataGridView(tableGrid_1, false);
            tableGrid_1.Refresh();
            exitFromApplyingManually = false;
            BPEh_table1_columnsCombo.IsCurrentRowDirty = false;
            // The response counter set by BPEhShowTablesAsynchJson is cleared here, and the table
            // operation goes back to idle.
            ate_a_response = 0;
            BPEhTableSetOperation = tBPEhTableOperation.BPEhIdle;

            // The first completed read after a configuration is opened starts a background save,
            // once. RunWorkerAsync throws if MyBackTables is still busy.
            if (firstRunAfterOpenConfig) {
                firstRunAfterOpenConfig = false;
                tableOperationRun = true;
                MyBackTables.RunWorkerAsync(tBPEhMonitorOperations.SaveTableAfterFirstRead);
            }

        }

        /// <summary>
        /// Lets the user pick a table file, chooses the table type from the file extension, and
        /// switches the page to the open-confirmation controls. On Cancel it only checks the tab
        /// page index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhTabOpenDialogJson() {
            // The dialog starts in a res folder named after the application's product version,
            // under the startup path.
            OpenFileDialog theDialog = new System.Windows.Forms.OpenFileDialog
            {
                Title = "Apri file",
                Filter = "File mom1 files|*.mom1|File momx files|*.mom2|File mom3 files|*.mom3|File mom4 files|*.mom4|File mom5 files|*.mom5|File replog files|*.replog|All files|*.*",
                InitialDirectory = Application.StartupPath + "\\res\\" + Application.ProductVersion.ToString()
            };
            // The flag is raised before the dialog. It is lowered only on the OK path, so after
            // Cancel it stays true.
            this.exitFromApplyingManually = true;
            if (theDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                currentTableFileName = theDialog.FileName;
                currentTableDir = Path.GetDirectoryName(currentTableFileName);
                // GetExtension includes the dot, and the switch is case-sensitive: ".mom1" picks
                // the acquisition moment type, ".mom4" picks Diagnostic, and anything else,
                // ".MOM1" included, falls back to acquisition moment.
                switch (Path.GetExtension(currentTableFileName)) { 
                    case ".mom1": this.comboBoxTabOpen.SelectedItem = "Acquisition and Calculation Moment"; break;
                    case ".mom4": this.comboBoxTabOpen.SelectedItem = "Diagnostic"; break;
                    default: this.comboBoxTabOpen.SelectedItem = "Acquisition and Calculation Moment"; break;
                }
                // The file type is taken from the extension before the non-flipped branch below
                // may change the combo, so currentTableFileType always reflects the file that was
                // chosen.
                currentTableFileType = this.comboBoxTabOpen.SelectedItem.ToString();
                // When flipped, the data combo goes back to index 0. Otherwise the open combo is
                // set from the data combo's index, where index 1 gives Diagnostic and every other
                // index gives acquisition moment.
                if (this.comboBoxTabOpen.IsFlipped) {
                    this.BPEh_table1_comboBoxData.SelectedIndex = 0;
                } else {
                    switch (this.BPEh_table1_comboBoxData.SelectedIndex) {
                        case 0: this.comboBoxTabOpen.SelectedItem = "Acquisition and Calculation Moment"; break;
                        case 1: this.comboBoxTabOpen.SelectedItem = "Diagnostic"; break;
                        default: this.comboBoxTabOpen.SelectedItem = "Acquisition and Calculation Moment"; break;
                    }
                }
                // The data selector and its label are swapped for the open combo and the Load and
                // Cancel buttons, which carry out the actual loading.
                this.BPEh_table1_comboBoxData.Visible = false;
                this.BPEh_table1_label1.Visible = false;
                this.exitFromApplyingManually = false;
                this.comboBoxTabOpen.Visible = true;
                this.cmdTabOpenLoad.Visible = true;
                this.cmdTabOpenCancel.Visible = true;

            }
            // The page index is checked after both OK and Cancel.
            this.SelectOutOfRangeTabPage();
        } // BPEhTabOpenDialogJson


        /**********************************************************************
         ***** BPEh GAMs
         */

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhTableModified() {
            // The user is asked only while a table operation other than idle or verbose execution
            // is running and table data has already been retrieved. Otherwise the change is just
            // recorded.
            if (BPEhTableSetOperation != tBPEhTableOperation.BPEhIdle       &&
                BPEhTableSetOperation != tBPEhTableOperation.ExecutingTablesVerbose &&
                 TablesDataRetrieved                                              == true) {
                    // Any answer other than Cancel aborts the running table operation. In this
                    // branch BPEh_isTableModified is not set.
                    if (MessageBox.Show("Its the current table. Ignore?", "Wrong workset", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop)
                    != System.Windows.Forms.DialogResult.Cancel) {
                    this.BPEhTableOperationAbort();
                }
            } else {
                BPEh_isTableModified = true;
            }
            // The performance plot is redrawn after every change while isDisplayed is true,
            // whichever branch was taken.
            if (isDisplayed) { BPEhShowPlotPerformances(); }
        }

        // BPEhTableOperationAbort
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhTableOperationAbort() {
            // Stops the table timer and resets the read/write button to its idle "Read data" look
            // before the stop requests below.
            BPEhTableStartStopToggle = false;
            _timer.Stop();
            cmdBPEhStartStopReadWrite.Text = "Read data";
            cmdBPEhStartStopReadWrite.BackColor = WinColors.normalBackground;
            cmdBPEhStartStopReadWrite.ForeColor = WinColors.normalForeground;
            isAcquiring = false;
            // Like the monitor toggle, it sets StopFlag to "EOT" and also stops the monitor
            // operations before the table flags are reset.
            cmd.StopFlag = "EOT";
            BPEhMonitorOperationsBrutalStop();
            // Resetting the table flags last puts the table state back to its initial values after
            // every stop request has been sent.
            BPEh_tablesFlagsInit();
        }

        // BPEhTableOperationsBrutalStop
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhTableOperationsBrutalStop() {

            // stop file request
            if (MyBackTablesPoller.IsBusy)
                MyBackTablesPoller.CancelAsync();

        }

        /// <summary>
        /// Shows a difference warning while BPEhCheckDoDialogDiff is true. Once the dialog result
        /// differs from tBPEhOKCancel, the flag is cleared and later calls show nothing until
        /// something sets it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BPEhShowDifference ( string message, string caption ) {
            // When the flag is false the method returns without any dialog.
            if (BPEhCheckDoDialogDiff) {
                if (MessageBox.Show(
                            message,
                            caption,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning) 
                    != tBPEhOKCancel) {
                    // This is the only place in this method that clears the flag. Nothing here
                    // sets it back to true.
                    BPEhCheckDoDialogDiff = false;
                } 
            }

        }

        /// <summary>
        /// Handles table data from the device. The data is deserialised into the "AcqMom" grid only
        /// when its section index matches the table being read, and every other section is logged
        /// as an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnTablesDeviceData ( DeviceDataEventArgs ddEA ) {

            // Example: with BPEh_table_count at 0, which BPEhShowTablesAsynchJson sets, section 0
            // is written and section 1 is logged and dropped. The plot is refreshed in both cases.
            if (ddEA.SectionIndex == BPEh_table_count) { // error if >
                //   write data in table buffer
                this.tableByValDataDeserToDataGridView("AcqMom", BPEh_table_count, ddEA.DeviceData);
            } else {
                // error
                errLogWrite("ct received, not corresponding with table", 0);
            }
            BPEhShowPlotPerformances(); 
        } // OnTablesDeviceData

        /// <summary>
        /// Turns the raw device bytes into text with Encoding.Default, which depends on the runtime
        /// and system settings, and passes the section index and text on to be written into the
        /// configuration text box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnConfigDeviceData(DeviceDataEventArgs ddEA) {

            // write received "richTextBoxConfig" text. 
            BPEhDeviceConfigConfigStrIntoRichTextBox(ddEA.SectionIndex, Encoding.Default.GetString(ddEA.DeviceData));
        } // OnConfigDeviceData


        /**********************************************************************
         ***** utility for BPEh
         */

        // localization
        //   From: 
        //         http://www.microsoftlocalizationinterchangefileformat.com/wp-content/uploads/2012/04/clip_image012.png
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalizeBPEh() {
            // read the XLIFF
            XmlDocument xliff = new XmlDocument();
            // A null XmlResolver stops the XmlDocument from fetching external DTDs or entities
            // while the file loads.
            xliff.XmlResolver = null;
            // Three locations are tried in order: beside the executable, then a BPErun subfolder,
            // then a build-output resource folder. The first one that exists is used.
            if (File.Exists(Application.StartupPath + "\\en_US.xliff.xml")) {
                lang_xliff_filename = Application.StartupPath + "\\en_US.xliff.xml";
            } else { 
                if (File.Exists(Application.StartupPath + "\\BPErun\\en_US.xliff.xml")) {
                    lang_xliff_filename = Application.StartupPath + "\\BPErun\\en_US.xliff.xml";
                } else {
                    if (File.Exists(Application.StartupPath + "\\bin\\Release\\res\\V00.02.00.36.00\\en_US.xliff.xml")) {
                        lang_xliff_filename = Application.StartupPath + "\\bin\\Release\\res\\V00.02.00.36.00\\en_US.xliff.xml";
                    } else {
                        // When no file is found, repl1_lab shows a prompt with the expected file
                        // name and the method returns, so every other control keeps its current
                        // text.
                        ReplaceText(repl1_lab, "en_US.xliff.xml?");
                        return;
                    }
                }
            }

            // Load is not wrapped here, so a malformed file throws out of this method before any
            // control text is replaced.
            xliff.Load(lang_xliff_filename);

            // fill hashing structure with XLIFF info
            LangXliffTranslModel langXliff = LangXliffTransl.Load(xliff);

            // Every lookup uses the group "Scrittura" and a key equal to the control's name. A
            // control missing from the file gets whatever Label returns for an unknown key.
            ReplaceText(labelListOfLinkages, langXliff.Label("Scrittura", "labelListOfLinkages"));
            ReplaceText(repl1_lab, langXliff.Label("Scrittura", "repl1_lab"));
            ReplaceText(repl2_lab, langXliff.Label("Scrittura", "repl2_lab"));
            ReplaceText(repl3_lab, langXliff.Label("Scrittura", "repl3_lab"));
            ReplaceText(repl4_lab, langXliff.Label("Scrittura", "repl4_lab"));
            ReplaceText(repl5_lab, langXliff.Label("Scrittura", "repl5_lab"));
            ReplaceText(repl6_lab, langXliff.Label("Scrittura", "repl6_lab"));

            // Controls on the main tabs, command buttons and tables buttons follow, each keyed by
            // its own name.
            ReplaceText(tabControl1,        langXliff.Label("Scrittura", "tabControl1"));
            ReplaceText(cmdRead,            langXliff.Label("Scrittura", "cmdRead"));
            ReplaceText(BPEhParameterSave, langXliff.Label("Scrittura", "BPEhParameterSave"));
            ReplaceText(cmdReadPar,         langXliff.Label("Scrittura", "cmdReadPar"));
            ReplaceText(cmdWritePar,        langXliff.Label("Scrittura", "cmdWritePar"));
            ReplaceText(cmdBoardCheck,      langXliff.Label("Scrittura", "cmdBoardCheck"));
            ReplaceText(cmdDownload,        langXliff.Label("Scrittura", "cmdDownload"));
            ReplaceText(cmdUpload,          langXliff.Label("Scrittura", "cmdUpload"));
            ReplaceText(cmdUploadSection,   langXliff.Label("Scrittura", "cmdUploadSection"));
            ReplaceText(tST,                langXliff.Label("Scrittura", "tST"));
            ReplaceText(cmdWCpointsLoad_Imported, langXliff.Label("Scrittura", "cmdWCpointsLoad_Imported"));
            ReplaceText(cmdWCpointsCompute, langXliff.Label("Scrittura", "cmdWCpointsCompute"));
            ReplaceText(tSTimp,             langXliff.Label("Scrittura", "tSTimp"));
            ReplaceText(labelWCinputTable,  langXliff.Label("Scrittura", "labelWCinputTable"));
            ReplaceText(cmdBPEhAcqMom,      langXliff.Label("Scrittura", "cmdBPEhAcqMom"));
            ReplaceText(tBPEhAcqMomStop,    langXliff.Label("Scrittura", "tBPEhAcqMomStop"));
            ReplaceText(cmdInsertTable, langXliff.Label("Scrittura", "cmdInsertTable"));
            ReplaceText(cmdDeleteRow,   langXliff.Label("Scrittura", "cmdDeleteRow"));
            ReplaceText(cmdDeleteTable, langXliff.Label("Scrittura", "cmdDeleteTable"));
            ReplaceText(cmdCheckBoard, langXliff.Label("Scrittura", "cmdCheckBoard"));
            ReplaceText(cmdDownloadTables, langXliff.Label("Scrittura", "cmdDownloadTables"));
            ReplaceText(cmdUploadTables, langXliff.Label("Scrittura", "cmdUploadTables"));
            ReplaceText(cmdBPEhStartStopReadWrite, langXliff.Label("Scrittura", "cmdBPEhStartStopReadWrite"));
            ReplaceText(cmdSaveLoadLoadTables, langXliff.Label("Scrittura", "cmdSaveLoadLoadTables"));
            ReplaceText(cmdSaveLoadSaveTables, langXliff.Label("Scrittura", "cmdSaveLoadSaveTables"));
            ReplaceText(cmdDefaultsTables, langXliff.Label("Scrittura", "cmdDefaultsTables"));
            // The motor data, magnet, pole and reference labels are translated with the same group
            // and name keys.
            ReplaceText(BPEhMotorData, langXliff.Label("Scrittura", "BPEhMotorData"));
            ReplaceText(BPEhMagReferenceValue, langXliff.Label("Scrittura", "BPEhMagReferenceValue"));
            ReplaceText(BPEhMotorType, langXliff.Label("Scrittura", "BPEhMotorType"));
            ReplaceText(BPEhPoles_lab, langXliff.Label("Scrittura", "BPEhPoles_lab"));
            ReplaceText(BPEhRotationStart_lab, langXliff.Label("Scrittura", "BPEhRotationStart_lab"));
            ReplaceText(BPEhRotationStop_lab, langXliff.Label("Scrittura", "BPEhRotationStop_lab"));
            ReplaceText(BPEhMinMaxMagnetDirection, langXliff.Label("Scrittura", "BPEhMinMaxMagnetDirection"));
            ReplaceText(BPEhMagnetMin_lab, langXliff.Label("Scrittura", "BPEhMagnetMin_lab"));
            ReplaceText(BPEhMagnetMax_lab, langXliff.Label("Scrittura", "BPEhMagnetMax_lab"));
            ReplaceText(BPEhPolesOptions, langXliff.Label("Scrittura", "BPEhPolesOptions"));
            ReplaceText(BPEhTransductorsAccepted, langXliff.Label("Scrittura", "BPEhTransductorsAccepted"));
            ReplaceText(BPEhStepOptimization_lab, langXliff.Label("Scrittura", "BPEhStepOptimization_lab"));
            ReplaceText(BPEhRef1_lab, langXliff.Label("Scrittura", "BPEhRef1_lab"));
            ReplaceText(BPEhRef2_lab, langXliff.Label("Scrittura", "BPEhRef2_lab"));
            ReplaceText(BPEhRef3_lab, langXliff.Label("Scrittura", "BPEhRef3_lab"));
            ReplaceText(BPEhRef4_lab, langXliff.Label("Scrittura", "BPEhRef4_lab"));
            ReplaceText(BPEhRef5_lab, langXliff.Label("Scrittura", "BPEhRef5_lab"));
            // The acquisition moment apply, compute and cycle controls and their data panels
            // follow.
            ReplaceText(cmdBPEhAcqMomApplyTableValues, langXliff.Label("Scrittura", "cmdBPEhAcqMomApplyTableValues"));
            ReplaceText(BPEhAcqMomLabelApplyTableValues, langXliff.Label("Scrittura", "BPEhAcqMomLabelApplyTableValues"));
            ReplaceText(cmdBPEhAcqMomCompute, langXliff.Label("Scrittura", "cmdBPEhAcqMomCompute"));
            ReplaceText(cmdBPEhAcqMomCycle, langXliff.Label("Scrittura", "cmdBPEhAcqMomCycle"));
            // label1 here is the form field of that name, not the local labels with the same name
            // created in the InitGUI loops.
            ReplaceText(label1, langXliff.Label("Scrittura", "label1"));
            ReplaceText(BPEhMonitorFeedback, langXliff.Label("Scrittura", "BPEhMonitorFeedback"));
            ReplaceText(BPEhAcqMomInputTable, langXliff.Label("Scrittura", "BPEhAcqMomInputTable"));
            ReplaceText(this.BPEhAcqMomData, langXliff.Label("Scrittura", "BPEhAcqMomData"));
            ReplaceText(BPEhAcqMomCommandsLoad, langXliff.Label("Scrittura", "BPEhAcqMomCommandsLoad"));
            ReplaceText(BPEhAcqMomCommandsSave, langXliff.Label("Scrittura", "BPEhAcqMomCommandsSave"));
            ReplaceText(BPEhCalcolaBTypeCurrent, langXliff.Label("Scrittura", "BPEhCalcolaBTypeCurrent"));
            ReplaceText(BPEhCalcolaBTypeLinearExp, langXliff.Label("Scrittura", "BPEhCalcolaBTypeLinearExp"));
            ReplaceText(BPEhCalcolaBTypeQuadraticExp, langXliff.Label("Scrittura", "BPEhCalcolaBTypeQuadraticExp"));
            ReplaceText(BPEhCalcolaBTypeCubicalExp, langXliff.Label("Scrittura", "BPEhCalcolaBTypeCubicalExp"));
            ReplaceText(BPEhCalcolaBTypeExponentialExp, langXliff.Label("Scrittura", "BPEhCalcolaBTypeExponentialExp"));
            // The table operation labels for start, read, write, cycle and try come from the same
            // group.
            ReplaceText(BPEhTableOperation_start, langXliff.Label("Scrittura", "BPEhTableOperation_start"));
            ReplaceText(BPEhTableOperation_read, langXliff.Label("Scrittura", "BPEhTableOperation_read"));
            ReplaceText(BPEhTableOperation_write, langXliff.Label("Scrittura", "BPEhTableOperation_write"));
            ReplaceText(BPEhTableOperation_cycle, langXliff.Label("Scrittura", "BPEhTableOperation_cycle"));
            ReplaceText(BPEhTableOperation_try, langXliff.Label("Scrittura", "BPEhTableOperation_try"));
            // The deflection controls mirror the acquisition moment block, with their own
            // Ic-prefixed calculation type names.
            ReplaceText(cmdBPEhDeflection, langXliff.Label("Scrittura", "cmdBPEhDeflection"));
            ReplaceText(tBPEhDeflectionStop, langXliff.Label("Scrittura", "tBPEhDeflectionStop"));
            ReplaceText(BPEhDeflectionInputTable, langXliff.Label("Scrittura", "BPEhDeflectionInputTable"));
            ReplaceText(BPEhIcCalcolaBTypeCurrent, langXliff.Label("Scrittura", "BPEhIcCalcolaBTypeCurrent"));
            ReplaceText(BPEhIcCalcolaBTypeLinearExp, langXliff.Label("Scrittura", "BPEhIcCalcolaBTypeLinearExp"));
            ReplaceText(BPEhIcCalcolaBTypeQuadraticExp, langXliff.Label("Scrittura", "BPEhIcCalcolaBTypeQuadraticExp"));
            ReplaceText(BPEhIcCalcolaBTypeCubicalExp, langXliff.Label("Scrittura", "BPEhIcCalcolaBTypeCubicalExp"));
            ReplaceText(BPEhIcCalcolaBTypeExponentialExp, langXliff.Label("Scrittura", "BPEhIcCalcolaBTypeExponentialExp"));
            ReplaceText(cmdBPEhDeflectionApplyTableValues, langXliff.Label("Scrittura", "cmdBPEhDeflectionApplyTableValues"));
            ReplaceText(BPEhDeflectionLabelApplyTableValues, langXliff.Label("Scrittura", "BPEhDeflectionLabelApplyTableValues"));
            ReplaceText(cmdBPEhDeflectionCompute, langXliff.Label("Scrittura", "cmdBPEhDeflectionCompute"));
            ReplaceText(cmdBPEhDeflectionCycle, langXliff.Label("Scrittura", "cmdBPEhDeflectionCycle"));
            // As with label1, label3 is the form field and takes its text from the key "label3".
            ReplaceText(label3, langXliff.Label("Scrittura", "label3"));
            ReplaceText(BPEhMonitorFeedbackDeflection, langXliff.Label("Scrittura", "BPEhMonitorFeedbackDeflection"));
            ReplaceText(this.BPEhDeflectionData, langXliff.Label("Scrittura", "BPEhDeflectionData"));
            ReplaceText(BPEhDeflectionCommandsLoad, langXliff.Label("Scrittura", "BPEhDeflectionCommandsLoad"));
            ReplaceText(BPEhDeflectionCommandsSave, langXliff.Label("Scrittura", "BPEhDeflectionCommandsSave"));
            // Console, monitor start/stop, zoom, layout, point, input/output and command controls
            // of the monitor close the list.
            ReplaceText(lbAcquireConsole, langXliff.Label("Scrittura", "lbAcquireConsole"));
            ReplaceText(cmdBPEhMonitorStart, langXliff.Label("Scrittura", "cmdBPEhMonitorStart"));
            ReplaceText(cmdBPEhParameterOperationAbort, langXliff.Label("Scrittura", "cmdBPEhParameterOperationAbort"));
            ReplaceText(txtboxDelayDisp, langXliff.Label("Scrittura", "txtboxDelayDisp"));
            ReplaceText(txtboxStopAfter, langXliff.Label("Scrittura", "txtboxStopAfter"));
            ReplaceText(BPEhMonitorZoomSlider, langXliff.Label("Scrittura", "BPEhMonitorZoomSlider"));
            ReplaceText(cmdBPEhMonitorStartEnhMon, langXliff.Label("Scrittura", "cmdBPEhMonitorStartEnhMon"));
            ReplaceText(cmdMonitorStop, langXliff.Label("Scrittura", "cmdMonitorStop"));
            ReplaceText(tBPEhMonitorStop, langXliff.Label("Scrittura", "tBPEhMonitorStop"));
            ReplaceText(comboBoxSelectY2, langXliff.Label("Scrittura", "comboBoxSelectY2"));
            ReplaceText(NBPEhMonitorZoomIn, langXliff.Label("Scrittura", "NBPEhMonitorZoomIn"));
            ReplaceText(NBPEhMonitorZoomOut, langXliff.Label("Scrittura", "NBPEhMonitorZoomOut"));
            ReplaceText(NBPEhMonitorAutoscale, langXliff.Label("Scrittura", "NBPEhMonitorAutoscale"));
            ReplaceText(NBPEhMonitorRegen, langXliff.Label("Scrittura", "NBPEhMonitorRegen"));
            ReplaceText(lb3Scopes, langXliff.Label("Scrittura", "lb3Scopes"));
            ReplaceText(NBPEhMonitorLayout, langXliff.Label("Scrittura", "NBPEhMonitorLayout"));
            ReplaceText(NBPEhMonitorLayoutPrevious, langXliff.Label("Scrittura", "NBPEhMonitorLayoutPrevious"));
            ReplaceText(NBPEhMonitorLayoutNext, langXliff.Label("Scrittura", "NBPEhMonitorLayoutNext"));
            ReplaceText(NBPEhMonitorLayoutEdit, langXliff.Label("Scrittura", "NBPEhMonitorLayoutEdit"));
            ReplaceText(NBPEhMonitorLayoutSave, langXliff.Label("Scrittura", "NBPEhMonitorLayoutSave"));
            ReplaceText(lbSpecialFunctions, langXliff.Label("Scrittura", "lbSpecialFunctions"));
            ReplaceText(NBPEhMonitorPointEdit, langXliff.Label("Scrittura", "NBPEhMonitorPointEdit"));
            ReplaceText(NBPEhMonitorPointSave, langXliff.Label("Scrittura", "NBPEhMonitorPointSave"));
            ReplaceText(NBPEhMonitorPointLoad, langXliff.Label("Scrittura", "NBPEhMonitorPointLoad"));
            ReplaceText(NBPEhMonitorInputOutputEdit, langXliff.Label("Scrittura", "NBPEhMonitorInputOutputEdit"));
            ReplaceText(NBPEhMonitorInputOutputSave, langXliff.Label("Scrittura", "NBPEhMonitorInputOutputSave"));
            ReplaceText(NBPEhMonitorInputOutputLoad, langXliff.Label("Scrittura", "NBPEhMonitorInputOutputLoad"));
            ReplaceText(NBPEhMonitorCommandsEdit, langXliff.Label("Scrittura", "NBPEhMonitorCommandsEdit"));
            ReplaceText(NBPEhMonitorCommandsSave, langXliff.Label("Scrittura", "NBPEhMonitorCommandsSave"));
            // This is the last replacement. Any control not listed keeps the text it was given
            // when it was created.
            ReplaceText(NBPEhMonitorCommandsLoad, langXliff.Label("Scrittura", "NBPEhMonitorCommandsLoad"));
        }

        /// <summary>
        /// Keeps the first character exactly as it is and lower-cases the rest. Example: "SPEED"
        /// becomes "Speed", and "rPM" becomes "rpm" because the first letter is not upper-cased.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReduceToCapitalized(string str) {
            // Null and empty strings come back unchanged. The lower-casing uses the current
            // culture, as string.ToLower() does.
            if (string.IsNullOrEmpty(str)) { return str; } else {
                return char.ToString(str[0]) + str.Remove(0, 1).ToLower();
            }
        }

        /// <summary>
        /// Same as ReduceToCapitalized except for "T1/Td", which comes back unchanged. Without this
        /// case it would become "T1/td".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReduceToCapitalizedWithException(string str) {
            // Null and empty strings are returned before the switch, so the switch always sees at
            // least one character.
            if (string.IsNullOrEmpty(str)) { return str; } else {
                // The match is exact and case-sensitive, so "t1/td" does not match and becomes
                // "t1/td" through the default branch.
                switch (str) {
                    case "T1/Td":
                        return str;
                    default:
                        // This branch does the same as ReduceToCapitalized, so the two methods can
                        // be used interchangeably for any other string.
                        return char.ToString(str[0]) + str.Remove(0, 1).ToLower();
                }
            }
        }
    }
}
