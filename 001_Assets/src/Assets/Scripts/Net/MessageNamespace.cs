// Files import the namespace Message (using Message;); nothing in it is used.
namespace Message
{
	internal class MessageNamespace
	{
	}
}
