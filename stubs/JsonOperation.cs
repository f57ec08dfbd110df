// Stand-in for the maker's web library: only a field names this type.
namespace ObveZa.MonoBehaviour.WWW.Json
{
	public class JsonOperation
	{
	}
}
