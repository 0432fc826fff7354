/*
 * Two enumerations of modes and steps, each defaulting to its first member, Unknown.
 */
using System.Windows.Forms;

namespace belberia
{
	public enum tWEndMode
	{
		Unknown,
		Coupled,
		Uncoupled,
		Dl, AtDl,
	}

	public enum tLab3Step
	{
		Unknown,
		Idle,
		Running,
		Completed,
		Ignore,
		first, second, done,
	}
}
