/*
 * A constructor takes a template DataTable and leaves its body empty.
 */
using System.Data;

namespace Envelomat
{
	public class C_PrintAddress
	{
		public C_PrintAddress(DataTable tabTemplate)
		{ }
	}
}
