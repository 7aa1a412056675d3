using UnityEngine;

/// <summary>
/// This is an internal script used by the UI system. You shouldn't be attaching it manually.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Internal/Draw Call")]
public class UIDrawCall : MonoBehaviour
{
	Transform	mTrans;
	Material	mMaterial;
	Mesh		mMeshA;
	Mesh 		mMeshB;
	MeshFilter	mFilter;
	MeshRenderer mRenderer;

	public enum Clipping
	{
		/// <summary>
		/// Drawing is not clipped.
		/// </summary>
		None = 0,
		HardClip = 1,
		AlphaClip = 2,
		SoftClip = 3,
	};

	Clipping mClipping;
	Vector4 mClipRange;
	Vector2 mClipSoftness;
	Material mClippedMaterial = null;
	Material mExtraMaterial = null;

    int[] mIndices;
	bool mExtraPass = false;
	bool mDirty	= j.SelectionStream.ShowForm(5456) != 0;
	bool mUseFirst = j.SelectionStream.ShowForm(5460) != 0;

	/// <summary>
	/// Whether an extra material pass is drawn before the main material.
	/// </summary>

	public bool depthPass
	{
		get
		{
			return mExtraPass;
		}
		set
		{
			if (mExtraPass != value)
			{
				mExtraPass = value;
				// Marks the draw call dirty, so the materials are rebuilt on the next render.
				mDirty = j.SelectionStream.ShowForm(5244) != 0;
			}
		}
	}

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null) mTrans = transform;
			return mTrans;
		}
	}

	/// <summary>
	/// Material used by this draw call.
	/// </summary>

	public Material material
	{
		get
		{
			return mMaterial;
		}
		set
		{
			mMaterial = value;
		}
	}

	/// <summary>
	/// The number of triangles in this draw call.
	/// </summary>

	public int triangles
	{
		get
		{
			// Reads whichever of the two meshes mUseFirst currently selects, so the count follows
			// the last GetMesh call. A missing mesh yields a fixed value.
			Mesh mesh = mUseFirst ? mMeshA : mMeshB;
			return (mesh != null) ? mesh.vertexCount >> j.SelectionStream.ShowForm(5248) : j.SelectionStream.ShowForm(5252);
		}
	}

	/// <summary>
	/// Mode in which the draw call is clipped.
	/// </summary>

	public Clipping clipping
	{
		get
		{
			return mClipping;
		}
		set
		{
			if (mClipping != value)
			{
				mClipping = value;
				// A changed mode marks the draw call dirty, so UpdateMaterials picks the matching
				// shader variant on the next render.
				mDirty = j.SelectionStream.ShowForm(5256) != 0;
			}
		}
	}

	/// <summary>
	/// Clipping rectangle that should be used by the draw call, if any.
	/// </summary>

	public Vector4 clipRange
	{
		get
		{
			return mClipRange;
		}
		set
		{
			mClipRange = value;
		}
	}

	/// <summary>
	/// Texture size used for option clipping.
	/// </summary>

	public Vector2 clipSoftness
	{
		get
		{
			return mClipSoftness;
		}
		set
		{
			mClipSoftness = value;
		}
	}

	/// <summary>
	/// Helper function that retrieves the mesh currently being used.
	/// </summary>

	Mesh GetMesh (ref bool rebuildIndices, int vertexCount)
	{
		// mUseFirst is recomputed from its own previous value on every call, so this choice
		// decides which of the two meshes is filled and returned.
		mUseFirst = (mUseFirst ? 1 : 0) == j.SelectionStream.ShowForm(5260);

		if (mUseFirst)
		{
			if (mMeshA == null)
			{
				mMeshA = new Mesh();
				mMeshA.hideFlags = (HideFlags)j.SelectionStream.ShowForm(5264);
				// mMaterial must be set before the first mesh is created, because the mesh name is
				// built from it.
				mMeshA.name = j.PaneLoader.ShowForm(6122) + mMaterial.name;
				// A brand-new mesh has no indices yet, so the caller is told whether to build
				// them.
				rebuildIndices = j.SelectionStream.ShowForm(5268) != 0;
			
            }else if (rebuildIndices || mMeshA.vertexCount != vertexCount)
			{
				rebuildIndices = j.SelectionStream.ShowForm(5272) != 0;
				mMeshA.Clear();
			}
			return mMeshA;
		}
		else
		{
			if (mMeshB == null)
			{
				mMeshB = new Mesh();
				mMeshB.hideFlags = (HideFlags)j.SelectionStream.ShowForm(5276);
				mMeshB.name = j.PaneLoader.ShowForm(6143) + mMaterial.name;
				rebuildIndices = j.SelectionStream.ShowForm(5280) != 0;
			}
			else if (rebuildIndices || mMeshB.vertexCount != vertexCount)
			{
				rebuildIndices = j.SelectionStream.ShowForm(5284) != 0;
				mMeshB.Clear();
			}
			return mMeshB;
		}
	}

	/// <summary>
	/// Rebuild the draw call's material.
	/// </summary>

	void UpdateMaterials ()
	{
		bool refresh = (((int)mClipping == j.SelectionStream.ShowForm(5288)) ? 1 : 0) == j.SelectionStream.ShowForm(5292);

		if (refresh)
		{
			Shader shader = null;

			if (mClipping != Clipping.None)
			{
				string shaderName = mMaterial.shader.name;
                // Any clipping suffix is stripped first, so the variant name is built from the
                // base shader and suffixes never stack.
                shaderName = shaderName.Replace(j.PaneLoader.ShowForm(6164), string.Empty);
                shaderName = shaderName.Replace(j.PaneLoader.ShowForm(6187), string.Empty);
                shaderName = shaderName.Replace(j.PaneLoader.ShowForm(6212), string.Empty);

				if ((int)mClipping == j.SelectionStream.ShowForm(5296))
				{
					shader = Shader.Find(shaderName + j.PaneLoader.ShowForm(6164));
				}
				else if ((int)mClipping == j.SelectionStream.ShowForm(5300))
				{
					shader = Shader.Find(shaderName + j.PaneLoader.ShowForm(6187));
				}
				else if ((int)mClipping == j.SelectionStream.ShowForm(5304))
				{
					shader = Shader.Find(shaderName + j.PaneLoader.ShowForm(6212));
				}

				// With no matching variant shader, the clipping mode is reset so later refreshes
				// do not keep searching.
				if (shader == null)
				{
					mClipping = (Clipping)j.SelectionStream.ShowForm(5308);
				}
			}

			if (shader != null)
			{
				// Save the material
				mClippedMaterial = new Material(mMaterial);
				mClippedMaterial.hideFlags = (HideFlags)j.SelectionStream.ShowForm(5312);
				mClippedMaterial.shader = shader;
			}
		}
		else if (mClippedMaterial != null)
		{
			NGUITools.Destroy(mClippedMaterial);
			mClippedMaterial = null;
		}

		// Create the extra pass material
		if (mExtraPass)
		{
			if (mExtraMaterial == null)
			{
				Shader shader = Shader.Find(j.PaneLoader.ShowForm(6235));
				mExtraMaterial = new Material(shader);
				mExtraMaterial.hideFlags = (HideFlags)j.SelectionStream.ShowForm(5316);
				// The texture is copied only when this material is created. Later changes to
				// mMaterial's texture are not picked up here.
				mExtraMaterial.mainTexture = mMaterial.mainTexture;
			}
		}
		else if (mExtraMaterial != null)
		{
			NGUITools.Destroy(mExtraMaterial);
			mExtraMaterial = null;
		}

		// Set the draw call's material
		Material mat = (mClippedMaterial != null) ? mClippedMaterial : mMaterial;

		if (mExtraMaterial != null)
		{
			if (mRenderer.sharedMaterials != null)
			{
				// Returns early when the renderer already holds the expected material layout,
				// which avoids reassigning the array on every update.
				if (mRenderer.sharedMaterials.Length == j.SelectionStream.ShowForm(5320) &&
					mRenderer.sharedMaterials[j.SelectionStream.ShowForm(5324)] == mat) return;
			}
			Material[] mats = new Material[j.SelectionStream.ShowForm(5328)];
			// The extra-pass material comes first, so it is drawn before the main material.
			mats[j.SelectionStream.ShowForm(5332)] = mExtraMaterial;
			mats[j.SelectionStream.ShowForm(5336)] = mat;
			mRenderer.sharedMaterials = mats;
		}
		else if (mRenderer.sharedMaterial != mat)
		{
			Material[] mats = new Material[j.SelectionStream.ShowForm(5340)];
			mats[j.SelectionStream.ShowForm(5344)] = mat;
			mRenderer.sharedMaterials = mats;
		}
	}

	/// <summary>
	/// Callback triggered by Unity when the object gets rendered.
	/// </summary>

	void OnWillRenderObject ()
	{
		if (mDirty)
		{
			// The flag is cleared before the rebuild, so materials are rebuilt once per change and
			// not on every render.
			mDirty = j.SelectionStream.ShowForm(5428) != 0;
			UpdateMaterials();
		}

		if (mClippedMaterial != null)
		{
			// Offset and scale divide by clipRange.z and .w, so a zero width or height gives
			// infinite or NaN values.
			mClippedMaterial.mainTextureOffset = new Vector2(-mClipRange.x / mClipRange.z, -mClipRange.y / mClipRange.w);
			mClippedMaterial.mainTextureScale = new Vector2(j.SelectionStream.gpp(5432) / mClipRange.z, j.SelectionStream.gpp(5436) / mClipRange.w);

			Vector2 offsetOffset = new Vector2(j.SelectionStream.gpp(5440), j.SelectionStream.gpp(5444));
			// Each axis keeps its default unless its softness exceeds the threshold, which also
			// avoids dividing by a zero softness.
			if (mClipSoftness.x > j.SelectionStream.gpp(5448)) offsetOffset.x = mClipRange.z / mClipSoftness.x;
			if (mClipSoftness.y > j.SelectionStream.gpp(5452)) offsetOffset.y = mClipRange.w / mClipSoftness.y;
            mClippedMaterial.SetVector(j.PaneLoader.ShowForm(6438), offsetOffset);
		}
	}

	/// <summary>
	/// Clean up.
	/// </summary>

	void OnDestroy ()
	{
		// Only the meshes and materials this component created are destroyed. mMaterial is
		// supplied from outside and is left alone.
		NGUITools.DestroyImmediate(mMeshA);
		NGUITools.DestroyImmediate(mMeshB);
		NGUITools.DestroyImmediate(mClippedMaterial);
		NGUITools.DestroyImmediate(mExtraMaterial);
	}
}
