// Files import the namespace cmd (using cmd;); nothing in it is used.
namespace cmd
{
	internal class CmdNamespace
	{
	}
}
