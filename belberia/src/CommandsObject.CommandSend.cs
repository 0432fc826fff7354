using System;

namespace belberia
{
    /// <summary>
    /// The commands given on the pages: a group's heading panel reports each click here, and
    /// CommandSend passes it on (sender: the command's CommandPanel) to whoever sends it to the
    /// board.
    /// </summary>
    public partial class CommandsObject
    {
        public event CommandEventHandler CommandSend;

        private void CommandPressedHandler(object sender, EventArgs e)
        {
            if (this.CommandSend != null)
                this.CommandSend(sender, e);
        }
    }
}
