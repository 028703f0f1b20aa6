// Stand-in for spine-unity's mesh-generation types that SpineTypes.cs names; nothing is drawn, so they hold nothing.
namespace Spine.Unity.MeshGeneration
{
	public class MeshAndMaterials
	{
	}

	public class SubmeshInstruction
	{
	}

	public class SubmeshedMeshInstruction
	{
	}
}
