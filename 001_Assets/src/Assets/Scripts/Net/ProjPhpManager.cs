// Proj.PhpManager: the name some panels use (using Proj;); it hands on to PhpManager.
namespace Proj
{
	public class PhpManager
	{
		public static Publisher publisher
		{
			get { return global::PhpManager.publisher; }
		}

		public static void request(CMD_BASIC cmd)
		{
			global::PhpManager.request(cmd);
		}
	}
}
