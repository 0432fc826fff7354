using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// What a monitor section reads of its plausibility panels: their groups, each checking a
    /// board's alive counter.
    /// </summary>
    public partial class PlausibilityPanel : ActivePanel
    {
        public PlausibilityGroup[] arrPlausiGroup = new PlausibilityGroup[0];
    }

    /// <summary>
    /// An alive check: the counter received (rxAlive), the last one stored (lastAliver), the
    /// ticks left before the board counts as lost (counterAlive, from counterAliveMax) and the
    /// indicator (1 alive, 2 lost).
    /// </summary>
    public class PlausibilityGroup
    {
        public int lastAliver;
        public Label rxAlive = new Label();
        public int counterAlive;
        public int counterAliveMax = 3;
        public ComboBox dynIndicator1 = new ComboBox();

        public PlausibilityGroup()
        {
            dynIndicator1.Items.AddRange(new object[] { "", "alive", "lost" });
        }
    }
}
