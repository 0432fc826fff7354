using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// Texts of the configuration sections (context menu, header variables).
	/// </summary>
	public static class Strings
	{
		public static string CfgSectionObject_tsMenuItemSendSectionPar_Text = "Send section parameters";
		public static string CfgSectionObject_tsMenuItemShowSectionParAndValues_Text = "Show parameters and values";
		public static string CfgSectionObject_tsMenuItemShowSectionParam_Text = "Show parameters";
		public static string CfgSectionObject_tsMenuItemShowSectionParTxtRead_Text = "Show parameters read from the device";
		public static string CfgSectionObject_tsMenuItemShowSectionVirtualParAndValues_Text = "Show virtual parameters and values";
		public static string tagMenuItemShowSectionParTxt = "PARAMETERS";
		public static string tagMenuItemShowSectionParAndValuesTXT = "Show parameters and values";
		/// <summary>
		/// A header may hold a variable: messageVariable, its name, messageVariableBoundary; the
		/// name is looked up in customMsgItems and replaced by the customMsgList entry of the
		/// same index.
		/// </summary>
		public static string messageVariable = "$(";
		public static char messageVariableBoundary = ')';
		public static string messageDevAddr = "DevAddr";
		public static string[] CfgSectionObject_PrepareLayout_customMsgItems = { messageDevAddr };
		public static string[] CfgSectionObject_PrepareLayout_customMsgList = { "" };
	}

	/// <summary>
	/// State shared by the configuration sections.
	/// </summary>
	public static class GlobalVariables
	{
		public static bool READ_ONLY = false;
		public static bool clickPktTX = false;
		public static int MAX_PARLABEL_FSIZE = 24;
		public static int MAX_DESLABEL_FSIZE = 8;
		public static Size sizeMAX_DESLABEL_FSIZE = new Size(8, 24);
		public static Color Bck1 = SystemColors.Control;
		public static Form activeForm;
		public static CfgSectionParam[] activeParamForms = new CfgSectionParam[8];
		public static Control mainPage;
		public static List<TabController> tabControllerList = new List<TabController>();
	}

	/// <summary>
	/// A tab control by name and the context menu its pages show.
	/// </summary>
	public class TabController
	{
		public string tcName;
		public ContextMenuStrip contextMenu;
	}

	public class PageTab : TabPage
	{
	}

	/// <summary>
	/// One entry of the default presentation of parameters (name, text, alias, value, default,
	/// ways, data count, memo).
	/// </summary>
	public class DefaultParameterPresentation
	{
		public string parName, parNameTxt, parAlias, parValue, parDV, parways, parnData, parMemo;
	}

	public static class tagLayout
	{
		public static DefaultParameterPresentation[] arrayDefaultParameterPanelsPresentation = new DefaultParameterPresentation[0];
	}

	/// <summary>
	/// A parameter of a section as read and sent: its name, alias and memo, and its value, taken
	/// from and given to its panel when it has one.
	/// </summary>
	public class ParameterObj
	{
		private ParameterPanel panel;
		private string parName, parNameTxt, parAlias, parValue, parDV, parways, parnData, parMemo;

		public ParameterObj(ParameterPanel pp)
		{
			panel = pp;
			parName = pp.Name;
			parNameTxt = pp.parName.Text;
			parValue = pp.strValue;
			parMemo = pp.memo;
		}

		public ParameterObj(string parName, string parNameTxt, string parAlias, string parValue, string parDV, string parways, string parnData, string parMemo)
		{
			this.parName = parName;
			this.parNameTxt = parNameTxt;
			this.parAlias = parAlias;
			this.parValue = parValue;
			this.parDV = parDV;
			this.parways = parways;
			this.parnData = parnData;
			this.parMemo = parMemo;
		}

		public string GetParName()
		{
			return parName;
		}

		public string GetAliasPList()
		{
			return parAlias ?? parNameTxt;
		}

		public string GetParMemo()
		{
			return parMemo;
		}

		/// <summary>
		/// The value on the page (the panel's), or the one last set.
		/// </summary>
		public string GetParValue()
		{
			return panel != null ? panel.strValue : parValue;
		}

		/// <summary>
		/// The value last set (read from the device or a file), whatever the page shows since.
		/// </summary>
		public string GetInternalParValue()
		{
			return parValue;
		}

		public void SetParValue(string str)
		{
			parValue = str;
			if (panel != null) panel.SetStrValue(str);
		}
	}

	/// <summary>
	/// A window listing a section's parameters with their values as they change.
	/// </summary>
	public class CfgSectionParam : Form
	{
		private ListView list = new ListView();
		private ParameterPanel[] arrPP;
		private int slot;

		public CfgSectionParam(ParameterPanel[] arrPP, LayoutObject lo, string name, int slot)
		{
			this.arrPP = arrPP;
			this.slot = slot;
			Text = name;
			list.View = View.Details;
			list.Dock = DockStyle.Fill;
			list.Columns.Add("Parameter", 160);
			list.Columns.Add("Value", 120);
			foreach (ParameterPanel pp in arrPP)
			{
				list.Items.Add(new ListViewItem(new string[] { pp.parName.Text, pp.strValue }));
				pp.ParameterValueChanged += new EventHandler(Value_Changed);
			}
			Controls.Add(list);
			FormClosed += new FormClosedEventHandler(Param_Closed);
		}

		private void Value_Changed(object sender, EventArgs e)
		{
			int i = Array.IndexOf(arrPP, sender);
			if (i >= 0) list.Items[i].SubItems[1].Text = ((ParameterPanel)sender).strValue;
		}

		private void Param_Closed(object sender, FormClosedEventArgs e)
		{
			foreach (ParameterPanel pp in arrPP) pp.ParameterValueChanged -= new EventHandler(Value_Changed);
			GlobalVariables.activeParamForms[slot] = null;
		}
	}

	/// <summary>
	/// A window with a section's parameter list (head) followed by each parameter and its value:
	/// mode 1 the values on the page, 2 those read from the device, 3 the virtual parameters.
	/// </summary>
	public class CfgSectionParAndValues : Form
	{
		public CfgSectionParAndValues(string head, SortedList parameterList, int mode, object owner)
		{
			Text = mode == 1 ? Strings.CfgSectionObject_tsMenuItemShowSectionParAndValues_Text
				: mode == 2 ? Strings.CfgSectionObject_tsMenuItemShowSectionParTxtRead_Text
				: Strings.CfgSectionObject_tsMenuItemShowSectionVirtualParAndValues_Text;
			StringBuilder sb = new StringBuilder(head);
			foreach (DictionaryEntry de in parameterList)
			{
				ParameterObj po = (ParameterObj)de.Value;
				sb.Append(po.GetParName()).Append(' ').Append(mode == 2 ? po.GetInternalParValue() : po.GetParValue()).Append("\r\n");
			}
			TextBox tb = new TextBox();
			tb.Multiline = true;
			tb.ReadOnly = true;
			tb.ScrollBars = ScrollBars.Both;
			tb.Dock = DockStyle.Fill;
			tb.Text = sb.ToString();
			Controls.Add(tb);
		}
	}

	/// <summary>
	/// The first section of a group on a board that stores its parameters (M93 family).
	/// </summary>
	public class CfgStoreSectionObject : CfgSectionObject
	{
		public M93StoreFlow instanceM93 = new M93StoreFlow();
	}

	/// <summary>
	/// Whether the store commands of an M93 board may run (after the parameters were sent).
	/// </summary>
	public class M93StoreFlow
	{
		public bool storeEnabled;

		public void FlowControlUpdate_()
		{
			storeEnabled = true;
		}
	}

	/// <summary>
	/// A value box of a composed parameter's part: bytes or a text, with the settings that tell
	/// whether the part's library is managed.
	/// </summary>
	public class GuiByteArrayOrString : TextBox
	{
		public VersionContainer refVC;
	}

	/// <summary>
	/// The texts of the composed sections, by number.
	/// </summary>
	public enum tString
	{
		BPEcomposedParameter1,
		BPEcomposedParameter2,
		SeparatorEq
	}

	public static class BLL
	{
		public static class Util
		{
			/// <summary>
			/// The text of a tString, in the current UI language (Woerter).
			/// </summary>
			public static string GetString(int id)
			{
				return LanguageCenter.ApplicationResource.getString(((tString)id).ToString());
			}
		}
	}

	public static partial class Ctx
	{
		// colour of the pages while debugging the layout
		public static Color BKDefaultColor = Color.LightGray;
		// the password-protected sections ("Advanced Setting", "Language Setting") stay empty
		// until the password has been given
		public static bool ShowPasswordAfter = false;
	}
}
