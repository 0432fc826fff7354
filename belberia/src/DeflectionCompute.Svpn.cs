namespace belberia
{
	public partial class DeflectionCompute
	{
		/// <summary>
		/// Svpn: the applied value vpc summed over the pushes of the point (vpc times the push
		/// count).
		/// </summary>
		private float svpnComputing(float vpc, float pushCount)
		{
			return vpc * pushCount;
		}
	}
}
