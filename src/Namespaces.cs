// The game imports these namespaces; nothing of them is used in this fragment.
namespace Balance
{
}

namespace BlueCars
{
}
