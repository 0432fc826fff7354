// Stands in for the CAN adapter maker's sample test form that the main window opens from its
// CAN test menu: a plain empty form.
namespace PCANBasicExample
{
    public class CanForm1 : System.Windows.Forms.Form
    {
        public CanForm1()
        {
            Text = "CAN test";
        }
    }
}
