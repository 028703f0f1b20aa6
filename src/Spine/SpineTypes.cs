/*
 * Declares Spine's attachment, blend and texture wrap enums, along with interfaces for texture
 * loading, timelines, per-frame updates and mesh generation. The Unity namespace exposes three
 * bone-update events on an animation component. Mesh generation splits into one single-mesh
 * generator and two submesh-based generators.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public enum AttachmentType {
		region=0,
		boundingbox,
		mesh,
		weightedmesh,
		linkedmesh,
		weightedlinkedmesh,
	}

	public enum BlendMode {
		normal=0,
		additive,
		multiply,
		screen,
	}

	public interface IFfdAttachment {
		bool ApplyFFD(Attachment sourceAttachment);
	}

	public interface IUpdatable {
		void Update();
	}

	public interface TextureLoader {
		void Load(AtlasPage page, string path);
		void Unload(object texture);
	}

	public enum TextureWrap {
		MirroredRepeat=0,
		ClampToEdge,
		Repeat,
	}

	public interface Timeline {
		/// <summary>
		/// Receives both the previous time and the current time along with an event list, so one
		/// call covers the span between them.
		/// </summary>
		void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}

namespace Spine.Unity
{
	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		void LateUpdate();
		Skeleton Skeleton { get; }
	}

	public delegate void UpdateBonesDelegate(ISkeletonAnimation skeletonRenderer);
}

namespace Spine.Unity.MeshGeneration
{
	public interface ISimpleMeshGenerator {
		/// <summary>
		/// Scale is write-only, and the generator exposes no getter for it.
		/// </summary>
		float Scale { set; }
		Mesh GenerateMesh(Skeleton skeleton);
		Mesh LastGeneratedMesh { get; }
	}

	public interface ISubmeshSetMeshGenerator {
		MeshAndMaterials GenerateMesh(ExposedList<SubmeshInstruction> instructions, int startSubmesh, int endSubmesh);
		bool GenerateNormals { get; set; }
	}

	public interface ISubmeshedMeshGenerator {
		SubmeshedMeshInstruction GenerateInstruction(Skeleton skeleton);
		MeshAndMaterials GenerateMesh(SubmeshedMeshInstruction wholeMeshInstruction);
		List<Slot> Separators { get; }
	}
}
