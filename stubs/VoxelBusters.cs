// Stand-in for the VoxelBusters native plugin kit: only using directives name these namespaces.
namespace VoxelBusters.CoreLibrary
{
}

namespace VoxelBusters.NativePlugins
{
}
