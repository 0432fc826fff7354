/*
 * Bundles a step name with its command panel, the button that panel returns for bt, and a new
 * empty TabPage.
 */
using System.Windows.Forms;
namespace belberia
{
	public class StepObject
	{
		public string stepName;
		public Button button;
		public CommandsGenericObject cmdPanel;
		public TabPage tabPage;
		
		public StepObject(string name, string bt, CommandsGenericObject cgo)
		{
			this.stepName = name;
			// A null cgo throws here, after stepName is set.
			this.button = cgo.GetButton(bt);
			this.cmdPanel = cgo;
			this.tabPage = new TabPage();
		}
	} 
}
