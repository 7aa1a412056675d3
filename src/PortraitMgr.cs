/*
 * Keeps a cache of portrait materials for UI textures, keyed either by a user uid or by a file
 * path, and assigns them to UITexture components. On a cache miss, SetPortrait and SetFilePortrait
 * queue the requesting object and show a placeholder. They then start one load per key: a WWW
 * coroutine reads a local file under GlobalData.photoPath, or a request goes through
 * GlobalData.dataProtocol. The callbacks build a material, apply it to every object queued for
 * that key, and empty the queue once every pending key has arrived. Update fades new uid materials
 * in and scrolls the noData and noImage textures in a circle. After ReleaseAsset or ReleaseAsset2
 * the lists are null, so Update stops and other calls that use them throw.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A MonoBehaviour so it can run coroutines for file loads and use Update for the fade and scroll.
/// Start must run before any uid download completes, because AddMaterial reads defaultMat's
/// texture.
/// </summary>
public class PortraitMgr : MonoBehaviour
{
	public Material defaultMat;		// 기본 이미지 Material
	public Material noImageMat;		// No Image Thumnail
	public Material noDataMat;
	public Material interceptMat;	// Parent's SecurityPassword Use.
	public Material waitPortraitMat;
	/// <summary>
	/// Callback run once by SetPhotoFrame for an object named FilePortraitBKG and then cleared, so
	/// each assignment serves one album load.
	/// </summary>
	public delegate void funcAlbumLoaded( GameObject obj );
	public PortraitMgr.funcAlbumLoaded FuncAlbumLoaded;
    /// <summary>
    /// Edge length in pixels used by ClearFileMaterialSize; a file texture is dropped when either
    /// side exceeds it.
    /// </summary>
    int m_FileSizeLimit = 1024;
	/// <summary>
	/// Uid cache in insertion order; FindMaterial returns the first match, and the integers in
	/// m_Blinking are positions in this list.
	/// </summary>
	List<PORTRAIT_Material> m_MaterialList = new List<PORTRAIT_Material>();
	/// <summary>
	/// Each waiting object gets its own entry, so one uid may appear several times while a single
	/// download serves them all.
	/// </summary>
	List<PORTRAIT_Loading> m_Loading = new List<PORTRAIT_Loading>();		// 포털이 없을때 loading 중인 리스트
	List<PORTRAIT_File_Material> m_File_MaterialList = new List<PORTRAIT_File_Material>();
	List<PORTRAIT_File_Loading> m_File_Loading = new List<PORTRAIT_File_Loading>();		// 포털이 없을때 loading 중인 리스트
	/// <summary>
	/// Positions in m_MaterialList still fading in; AddMaterial appends the index that the new
	/// entry is about to take.
	/// </summary>
	List<int> m_Blinking = new List<int>();

	// 파일 주소
	public Dictionary<string, string> m_SaveUid = new Dictionary<string, string>();

	// 포토프레임
	public Dictionary<string, Material> m_PhotoFrameUid = new Dictionary<string, Material>();
	/// <summary>
	/// Frame materials keyed by FrameItemInfo.textureData and filled in Awake; m_PhotoFrameUid maps
	/// a uid to one of these.
	/// </summary>
	public Dictionary<string, Material> m_PhotoFrameMaterial = new Dictionary<string, Material>();
	
	// 구조체
	private struct PORTRAIT_Material
	{
		public Material mat;			// Material
		public string uid;				// Unique ID
		public float startTime;			// Blink Start Time
	};
	private struct PORTRAIT_Loading
	{
		public string uid;			// Unique ID
		public GameObject portraitObj;// Gameobject
	};

	private struct PORTRAIT_File_Material
	{
		public Material mat;			// Material
		public string file;				// Unique ID
	};
	private struct PORTRAIT_File_Loading
	{
		public string file;			// Unique ID
		public GameObject portraitObj;// Gameobject
	};


	/// <summary>
	/// noDataMat and noImageMat are loaded here because Update scrolls both every frame without a
	/// null check. Frame items whose material resource is missing are skipped; two items with the
	/// same textureData make Dictionary.Add throw.
	/// </summary>
	void Awake() 
	{
		noDataMat = Resources.Load( "Textures/noData", typeof(Material) ) as Material;
		noImageMat= Resources.Load( "Textures/noImage", typeof(Material) ) as Material;

		foreach( KeyValuePair<int, GlobalData.FrameItemInfo> item in GlobalData.frameItemDataTable ) 
		{
			GlobalData.FrameItemInfo frameItem = item.Value;

			string path = "Textures/photoframe_" + frameItem.textureData;
			Material mat = Resources.Load( path, typeof(Material) ) as Material;

			if( mat != null )
				m_PhotoFrameMaterial.Add( frameItem.textureData, mat );
		}
	} // Awake()

	void Start()
	{
		LoadGuestMaterial();
	}

    /// <summary>
    /// Creates defaultMat only when none is assigned in the inspector. AddMaterial reuses its main
    /// texture as the _AlphaChannel mask, so it must exist before any download completes.
    /// </summary>
    public void LoadGuestMaterial()
    {
        if (defaultMat == null)
        {
            // default material 생성.

            defaultMat = new Material(Shader.Find("P31/UI/Texture"));
            defaultMat.mainTexture = Resources.Load("Textures/icon_default") as Texture2D;
        } // 
    } // LoadGuestMaterial

	void Update()
	{
		// ReleaseAsset sets this list to null, which stops all per-frame work.
		if( m_File_MaterialList == null ) return;

		if( m_Blinking.Count > 0 )
		{
			// Walked backwards because finished entries are removed inside the loop.
			for( int i = m_Blinking.Count - 1; i >= 0; i -= 1 )
			{
				int iIndex = m_Blinking[i];

				// Skips indices that no longer exist after entries were removed from
				// m_MaterialList.
				if( iIndex >= m_MaterialList.Count ) continue;
				// Doubling the elapsed time makes the fade reach 1 after 0.5 s; for example, 0.2 s
				// after creation the color is (0.4, 0.4, 0.4, 0.4).
				float time = ( Time.time - m_MaterialList[iIndex].startTime ) * 2.0f;
       
				// After half a second the index leaves m_Blinking and the shader is set again by
				// name.
				if( time > 1.0f )
				{
					// Remove
					{
						m_Blinking.Remove( m_Blinking[i] );

						m_MaterialList[iIndex].mat.shader = Shader.Find("Hidden/P31/UI/MaskTransparentTexture");
					}
				}
				else
				{
					m_MaterialList[iIndex].mat.SetColor( "_Color", new Color( time, time, time, time ) );
				}
			}
		}

		// Water Fall
		float progress = Time.time / 2.0f;
		// The offsets trace a circle of radius 0.5 at an angle of Time.time/2 radians, about one
		// turn every 12.6 s; at time 0 the offset is (0.5, 0).
		float distance = 0.5f;
		float x = Mathf.Sin(progress);
		float y = Mathf.Cos(progress);
		float offsetX = distance * y;
		float offsetY = distance * x;
		noDataMat.mainTextureOffset = new Vector2(offsetX, offsetY);
		noImageMat.mainTextureOffset = new Vector2(offsetX, offsetY);
	}

	/// <summary>
	/// Creates a uid material that starts fully transparent and is faded in by Update. Returns null
	/// and adds nothing when uid or tex is null. Duplicate uids are not checked, so after a second
	/// add FindMaterial still returns the older entry.
	/// </summary>
	Material AddMaterial( string uid, Texture2D tex )
	{
		if( uid != null && tex != null )
		{
			m_Blinking.Add( m_MaterialList.Count );
			PORTRAIT_Material material = new PORTRAIT_Material();

			material.mat = new Material(  Shader.Find("Hidden/P31/UI/MaskTransparentTexture") );
			material.mat.mainTexture = tex;
			material.mat.SetTexture( "_AlphaChannel", defaultMat.mainTexture );
			material.mat.SetColor( "_Color", new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
			material.startTime = Time.time;
			material.uid = uid;

			m_MaterialList.Add( material );

			return material.mat;
		}
		return null;
	}

    /// <summary>
    /// Linear search returning the first index whose uid matches, or -1; callers treat any
    /// non-negative value as a cache hit.
    /// </summary>
    public int FindMaterial(string uid)
    {
		for( int i = 0; i < m_MaterialList.Count; ++i )
        {
            if (m_MaterialList[i].uid == uid)
                return i;
        }
		return -1;
    }

	// 사용 중인 포트레이트 texture인지 확인한다
	bool CheckUsingPortrait( Texture tex )
	{
		// Only the account's own main texture counts as in use, so the clearing methods that call
		// this keep the texture of the player's own portrait.
		if( GlobalData.myAccountInfo.mainTexture == tex )
            return true;
        else
            return false;
	}

    /// <summary>
    /// Destroys every cached uid material and its texture, except waitPortraitMat and any texture
    /// that CheckUsingPortrait reports in use, then empties the list. m_Blinking is left as it is;
    /// Update skips its indices because the list is then empty.
    /// </summary>
    public void ClearMaterial()
    {
		for( int i = 0; i < m_MaterialList.Count; ++i )
		{
			if( m_MaterialList[i].mat != null )
			{
				if( m_MaterialList[i].mat != waitPortraitMat )
				{
					Texture tex = m_MaterialList[i].mat.mainTexture;
					if( m_MaterialList[i].mat.mainTexture != null )
					{
						if( !CheckUsingPortrait( tex ) )
						{
							DestroyImmediate( m_MaterialList[i].mat.mainTexture );
							m_MaterialList[i].mat.mainTexture = null;
						}
					}

					DestroyImmediate( m_MaterialList[i].mat );
				}
			}
		}
		m_MaterialList.Clear();
    }

	/// <summary>
	/// Returns true for uids that ClearMaterial(funcCheckUid) must keep.
	/// </summary>
	public delegate bool funcCheckUid( string uid );
	/// <summary>
	/// Destroys the materials whose uid the callback reports unused and returns how many entries
	/// remain. Victims are collected first and removed afterwards, because removing during the
	/// forward loop would skip the next entry. List.Remove matches the struct by its field values.
	/// </summary>
	public int ClearMaterial( funcCheckUid isUsing )
    {
		List<PORTRAIT_Material> list = new List<PORTRAIT_Material>();

		for( int i = 0; i < m_MaterialList.Count; ++i )
		{
			if( m_MaterialList[i].mat != null )
			{
				if( isUsing( m_MaterialList[i].uid ) == false )
				{
					list.Add( m_MaterialList[i] );
					if( m_MaterialList[i].mat.mainTexture != null )
					{
						if( !CheckUsingPortrait( m_MaterialList[i].mat.mainTexture ) )
						{
							DestroyImmediate( m_MaterialList[i].mat.mainTexture );
							m_MaterialList[i].mat.mainTexture = null;
						}
					}

					DestroyImmediate( m_MaterialList[i].mat );

				}
			}
		}
		
		for( int i = 0; i < list.Count; ++i )
			m_MaterialList.Remove( list[i] );

		return m_MaterialList.Count;
    }

	public int GetPortraitCount()
	{
		return m_MaterialList.Count;
	}
    
    /// <summary>
    /// Destroys only the material of the first entry with this uid and leaves its texture alive;
    /// returns false when the uid is not cached.
    /// </summary>
    public bool RemovePortrait(string uid)
    {
		for (int i = 0; i < m_MaterialList.Count; ++i)
        {
            PORTRAIT_Material material = m_MaterialList[i];
            if (material.uid == uid)
            {
                DestroyImmediate(m_MaterialList[i].mat);
                m_MaterialList.RemoveAt(i);
				return true;
            }
        }
		return false;
    }


	// Loaded and meterial에 등록 
	IEnumerator SetFileTexutre( string uid, GameObject PortraitObj, string filename )
	{
		WWW request = new WWW( filename );

		yield return request;

		if( request.texture != null )
			SetPortraitImage( request.texture, uid );
	}

	IEnumerator SetFileTexutre2( string filePortrait, GameObject PortraitObj, string filename )
	{
		// Same as SetFileTexutre but for the file cache, keyed by the file name instead of a uid.
		WWW request = new WWW( filename );

		yield return request;

		if( request.texture != null )
			recvImageFile2( request.texture, filePortrait );
	}    // SetFileTexutre2

	/// <summary>
	/// Defaults bSaveFile to true, so a downloaded portrait is written under GlobalData.photoPath.
	/// </summary>
	public Material SetPortrait( string uid, GameObject PortraitObj, string filename ) 
	{
		return SetPortrait(uid, PortraitObj, filename, true);
	}

    /// <summary>
    /// Returns the cached material on a hit. On a miss it shows defaultMat on the object, returns
    /// null, and the load callback applies the real material later. With a null PortraitObj a miss
    /// starts no load.
    /// </summary>
    public Material SetPortrait(string uid, GameObject PortraitObj, string filename, bool bSaveFile)
    {
        // Uids this check accepts get the noAccess material and no photo frame, and nothing is
        // loaded for them.
        if (GlobalData.IsSongChecked(uid) == true)
        {
            if (PortraitObj != null)
            {
                SetInterceptionThum(PortraitObj);
				SetPhotoFrameMaterial(PortraitObj, null);
            }
            return GetInterceptionThum();
        }
		
		int idIndex = FindMaterial(uid);

		// The frame is set before the cache lookup; a uid with no entry in m_PhotoFrameUid passes
		// null, which clears the frame.
		if(PortraitObj != null)
		{
			Material photoFrameMaterial = null;
			m_PhotoFrameUid.TryGetValue( uid, out photoFrameMaterial );
			SetPhotoFrameMaterial(PortraitObj, photoFrameMaterial);
		}
		
		// 이미지가 있으면 리턴
		if (idIndex >= 0 )
		{
			if (PortraitObj != null)
			{
				// Drops older pending loads for this object, so a late callback for another uid
				// cannot overwrite the material set here.
				CancelPortraitObject(PortraitObj);
				UITexture rend = PortraitObj.GetComponent<UITexture>();
				if (rend != null)
				{
					if (rend.material != m_MaterialList[idIndex].mat)
					{
						// The enabled flag is turned off around the swap and then restored, so a
						// hidden texture stays hidden.
						bool prev = rend.enabled;

						rend.enabled = false;
						rend.material = m_MaterialList[idIndex].mat;

						rend.enabled = prev;
					}
					else
					{
						if( rend.enabled == false )
						{
							rend.enabled = true;
						}
					}
				}
			}

			return m_MaterialList[idIndex].mat;
		}

		// 사진 다운로드 시작
		if( PortraitObj != null )
		{
			CancelPortraitObject(PortraitObj);

			PORTRAIT_Loading loadingObj = new PORTRAIT_Loading();
			loadingObj.uid = uid;
			loadingObj.portraitObj = PortraitObj;

			// An empty name or the bare icon prefix means there is no photo source; the object
			// then only gets defaultMat.
			if(filename != string.Empty && filename != "Textures/icon_level")
			{	// 포토 서버가 있을때
				// Every caller is queued, but only the first one for a uid starts a load; later
				// callers wait on the same result.
				bool bFind = false;
				for(int i=0; i<m_Loading.Count; ++i)
				{
					if(m_Loading[i].uid == uid)
					{
						bFind = true;
						break;
					}
				}
				m_Loading.Add(loadingObj);
				
				if(bFind == false)
				{
					// 물리적 파일 체크
					string newFileName = GlobalData.photoPath + filename;
					FileInfo info = new FileInfo(newFileName);

					// A file saved by an earlier download is read from disk instead of being
					// requested again.
					if(info.Exists)
					{
						SetGuestThum(PortraitObj.GetComponent<UITexture>());
						StartCoroutine(SetFileTexutre(uid, PortraitObj, "file://" + newFileName));
						return null;
					}
					else
					{
						if( bSaveFile )
						{
							// Remembered so that recvImageFile writes the downloaded image under
							// this file name; the first name recorded for a uid wins.
							if(!m_SaveUid.ContainsKey(uid))
								m_SaveUid.Add(uid, filename);
						}

                        // recvImageFile receives the texture together with the uid passed here.
                        GlobalData.dataProtocol.ShowForm(filename, uid, recvImageFile, null);
					}
				}
			}
			
			// Reached on the network path, when another load is already pending, or when there is
			// no usable file name.
			SetGuestThum(PortraitObj.GetComponent<UITexture>());
		} // PortraitObj

		return null;
	}

    /// <summary>
    /// Expects a UITexture; its callers pass the result of GetComponent directly.
    /// </summary>
    void SetGuestThum(UITexture uiTexture)
    {
        bool prev = uiTexture.enabled;

        uiTexture.enabled = false;
        uiTexture.material = defaultMat;
        uiTexture.enabled = prev;
    }

	/// <summary>
	/// Shows defaultMat with the uid's frame and leaves any pending loads for the object queued.
	/// </summary>
	public void SetPortraitGuest( string uid, GameObject PortraitObj )
	{
		if(PortraitObj != null)
		{
			Material photoFrameMaterial = null;
			m_PhotoFrameUid.TryGetValue( uid, out photoFrameMaterial );
			SetPhotoFrameMaterial(PortraitObj, photoFrameMaterial);

			UITexture rend = PortraitObj.GetComponent<UITexture>();
			rend.material = defaultMat;
		}
	} // SetPortraitGuest()
    
	// 식별 ID 확인 해제 리턴 
	Material GetInterceptionThum()
	{
		// Created lazily once and then shared, so isInterceptionThum can compare by reference.
		if( interceptMat == null )
		{
			interceptMat = new Material(  Shader.Find("Hidden/P31/UI/MaskTransparentTexture") );
			interceptMat.mainTexture = Resources.Load("Textures/noAccess") as Texture2D;
		}
		
		return interceptMat;
	} // GetInterceptionThum()

	void SetInterceptionThum(GameObject obj)
	{
		// 이미지가 없으면 리턴
		UITexture rend = obj.GetComponent<UITexture>();
		if (rend == null)
			return;

		bool prev = rend.enabled;

		rend.enabled = false;
		rend.material = GetInterceptionThum();

		rend.enabled = prev;
	} // SetInterceptionThum()

	/// <summary>
	/// True only for the shared intercept material; false before it has been created.
	/// </summary>
	public bool isInterceptionThum( Material mat )
	{
		if( interceptMat != null )
		{
			if( interceptMat == mat )
                return true;
		}

		return false;
	}







	/// <summary>
	/// Builds a material for the file cache with the plain P31/UI/Texture shader and adds no blink
	/// entry. A null file or texture returns null; duplicates are not checked.
	/// </summary>
	private Material AddFileMaterial( string file, Texture2D tex )
	{
		if( file != null && tex != null )
		{
			PORTRAIT_File_Material material = new PORTRAIT_File_Material();

			file.Substring(file.Length-3);
			material.mat = new Material(  Shader.Find("P31/UI/Texture") );
			material.mat.mainTexture = tex;
			material.file = file;

			m_File_MaterialList.Add( material );

			return material.mat;
		}
		return null;
	}

    private int FindFileMaterial( string file )
    {
		for( int i = 0; i < m_File_MaterialList.Count; ++i )
        {
            if (m_File_MaterialList[i].file == file)
                return i;
        }
		return -1;
    }

	/// <summary>
	/// Returns without clearing when fewer than cleanLevel entries are cached, so 0 always clears.
	/// Unlike ClearMaterial, it destroys textures without calling CheckUsingPortrait, but it still
	/// skips waitPortraitMat.
	/// </summary>
	public void ClearFileMaterial( int cleanLevel )
    {
		if( m_File_MaterialList.Count < cleanLevel )
			return;
		
		for( int i = 0; i < m_File_MaterialList.Count; ++i )
		{
			if( m_File_MaterialList[i].mat != null )
			{
				if( m_File_MaterialList[i].mat != waitPortraitMat )
				{
					if( m_File_MaterialList[i].mat.mainTexture != null )
					{
						DestroyImmediate( m_File_MaterialList[i].mat.mainTexture );
						m_File_MaterialList[i].mat.mainTexture = null;
					}

					DestroyImmediate( m_File_MaterialList[i].mat );
				}
			}
		}
		m_File_MaterialList.Clear();
    }

	public void ClearFileMaterialSize()
	{
		ClearFileMaterialSizeOver( m_FileSizeLimit );
	}

	/// <summary>
	/// Counts textures with either side above size; with 1024, a 2048x512 texture counts and a
	/// 1024x1024 one does not.
	/// </summary>
	public int GetFileMaterialSizeOver( int size )
	{
		int count = 0;

		for( int i = 0; i < m_File_MaterialList.Count; ++i )
		{
			if( m_File_MaterialList[i].mat != null )
			{
				Texture tex = m_File_MaterialList[i].mat.mainTexture;
				if( tex != null )
				{
					if( tex.width > size || tex.height > size )
						++count;
				}
			}
		}
		
		return count;
	}

	/// <summary>
	/// Walked backwards so RemoveAt does not skip the next entry. Entries with a null material or
	/// texture are kept.
	/// </summary>
	public void ClearFileMaterialSizeOver( int size )
	{
		for( int i = m_File_MaterialList.Count - 1; i >= 0; i -= 1 )
		{
			if( m_File_MaterialList[i].mat != null )
			{
				Texture tex = m_File_MaterialList[i].mat.mainTexture;

				if( tex != null )
				{
					if( tex.width <= size && tex.height <= size )
						continue;

					DestroyImmediate( m_File_MaterialList[i].mat.mainTexture );
					DestroyImmediate( m_File_MaterialList[i].mat );
					m_File_MaterialList.RemoveAt( i );
				}
			}
		}
	}


	/// <summary>
	/// File-path counterpart of SetPortrait. A hit goes through SetPhotoFrame; a miss clears the
	/// object's material and loads the file from disk or from the server.
	/// </summary>
	public Material SetFilePortrait( GameObject PortraitObj, string filename )
	{
		int idIndex = FindFileMaterial( filename );

		if( idIndex >= 0 )
		{
			if( PortraitObj != null )
			{
				CancelFilePortraitObject(PortraitObj);
				SetPhotoFrame(PortraitObj, m_File_MaterialList[idIndex].mat );
			}

			return m_File_MaterialList[idIndex].mat;
		}

		if( PortraitObj != null )
		{
			CancelFilePortraitObject(PortraitObj);

			PORTRAIT_File_Loading loadingObj = new PORTRAIT_File_Loading();
			loadingObj.file = filename;
			loadingObj.portraitObj = PortraitObj;

			if( filename != null )
			{
				if(filename != string.Empty && filename != "Textures/icon_level")
				{	// 포토 서버가 있을때
					bool bFind = false;
					for(int i=0; i<m_File_Loading.Count; ++i)
					{
						if(m_File_Loading[i].file == filename)
						{
							bFind = true;
							break;
						}
					}
					// Queued even when a load is already pending, so recvImageFile2 updates this
					// object too.
					m_File_Loading.Add(loadingObj);

			
					if(bFind == false)
					{
						// 물리적 파일 체크
						string newFileName = GlobalData.photoPath + filename;
						FileInfo info = new FileInfo(newFileName);

						if(info.Exists)
						{
							SetGuestIcon(filename, PortraitObj);
							StartCoroutine(SetFileTexutre2(filename, PortraitObj, "file://" + newFileName));
							return null;
						}
						else {
							// Product에 따른 리소스 요청 분리 ( 2014.06.10 )
							if( filename.Length > 15 && filename.Remove(15) == "/ContentCommon/" )
							{
								// Paths under /ContentCommon/ (15 characters, followed by at least
								// one more) go through FormatNode and all others through
								// ProcessDatabase; both call back recvImageFile2.
								GlobalData.dataProtocol.FormatNode( filename, filename, recvImageFile2, null );
							}
							else
							{
								GlobalData.dataProtocol.ProcessDatabase( filename, filename, recvImageFile2, null );
							}
						}
					}
					
				}
			}
			SetGuestIcon(filename, PortraitObj);
		} // PortraitObj

		return null;
	}

	/// <summary>
	/// Sets a null material so the object shows nothing while loading, keeping its enabled flag.
	/// </summary>
	void SetGuestIcon(string filename, GameObject obj)
	{
		UITexture rend = obj.GetComponent<UITexture>();
		bool prev = rend.enabled;
		
		rend.enabled = false;
		rend.material = null;
		
		rend.enabled = prev;
	}

	/// <summary>
	/// Returns defaultMat even when PortraitObj is null.
	/// </summary>
	public Material SetPortrait_Shadow( GameObject PortraitObj ) 
	{
		if( PortraitObj != null )
		{
			UITexture rend = PortraitObj.GetComponent<UITexture>();
			rend.material = defaultMat;
		}
		
		return defaultMat;
	}


	// 포토프레임 
	public void SetPhotoFrameMaterial( GameObject PortraitObj, Material material )
	{
		// Searches the portrait's siblings for the first child named PhotoFrame, so the object
		// must have a parent. A null material removes the frame. The frame moves to the portrait's
		// x and y and keeps its own z.
		Transform parent = PortraitObj.transform.parent;
		for( int i = 0; i < parent.GetChildCount(); ++i )
		{
			Transform subObj = parent.GetChild(i);
			if( subObj.name == "PhotoFrame" )
			{
				UITexture tex = subObj.GetComponent<UITexture>();
				if( tex != null )
				{
					tex.material = material;

					Vector3 pos = PortraitObj.transform.localPosition;
					subObj.localPosition = new Vector3( pos.x, pos.y, subObj.localPosition.z );
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns the uid's frame material or null; null also clears the frame on the object.
	/// </summary>
	public Material SetPhotoFrameUid( string uid, GameObject PortraitObj )
	{
		Material material = null;
		m_PhotoFrameUid.TryGetValue( uid, out material );

		if( PortraitObj != null )
		{
			SetPhotoFrameMaterial(PortraitObj, material);
		} // PortraitObj

		return material;
	}

	/// <summary>
	/// Only Material-type frame items resolve to a material. Texture items and unknown item codes
	/// return null and leave any earlier mapping for the uid in place.
	/// </summary>
	public Material AddPhotoFrameUser( string uid, int itemCode )
	{
		Material material = null;

		GlobalData.FrameItemInfo frameItem = null;
		if( GlobalData.frameItemDataTable.TryGetValue( itemCode, out frameItem ) )
		{
			switch( frameItem.rarelityType )
			{
				case GlobalData.FrameItemType.Material:
					{
						m_PhotoFrameMaterial.TryGetValue( frameItem.textureData, out material );
					} break;
				case GlobalData.FrameItemType.Texture:
					{
						
					} break;
				default: break;
			} // switch
		}

		if( material != null )
		{
			Material prevMaterial;
			// Replaces an existing mapping; if the material is the same, the method returns early
			// without touching the dictionary.
			if( m_PhotoFrameUid.TryGetValue( uid, out prevMaterial ) )
			{
				if( prevMaterial == material )
                    return material;
                m_PhotoFrameUid.Remove( uid );
			}
			
			m_PhotoFrameUid.Add( uid, material );
		}

		return material;
	}

	/// <summary>
	/// Registers a frame only if the node has PortraitItemCode, PortraitExpireDate and a child
	/// named by uidNode, and the expiry is more than one minute after GlobalData.GetServerTime().
	/// For example, 30 s left gives 0.5 minutes and returns null. Malformed text makes
	/// Convert.ToDateTime or int.Parse throw.
	/// </summary>
	public Material AddPhotoFrameXML( System.Xml.XmlNode xmlNode, string uidNode )
	{
		System.Xml.XmlNode itemMethodNode = xmlNode.SelectSingleNode("PortraitItemCode");

		if( itemMethodNode == null )
		{
			return null;
		}

		System.Xml.XmlNode ExpireNode = xmlNode.SelectSingleNode("PortraitExpireDate");

		System.Xml.XmlNode uidMethodNode = xmlNode.SelectSingleNode( uidNode );

		if( uidMethodNode != null && ExpireNode != null )
		{
			DateTime expDateTime = Convert.ToDateTime( ExpireNode.InnerText );
			TimeSpan timeSpan = expDateTime - GlobalData.GetServerTime();
			double minutes = timeSpan.TotalMinutes;

			if( minutes > 1.0 )
			{	// 60초보다 클때
				return AddPhotoFrameUser( uidMethodNode.InnerText, int.Parse(itemMethodNode.InnerText) );
			}
		} // CheckNode

		return null;
	} // AddPhotoFrameXML()

	// Loading중인 태그 제거
	bool CleanUp_Loading()
	{
		int idIndex;
		// All-or-nothing: the queue is cleared only when every queued uid has a material. With one
		// uid loaded and another still pending, it returns false and both entries remain,
		// including objects already served.
		for( int i = 0; i < m_Loading.Count; ++i )
		{
			idIndex = FindMaterial( m_Loading[i].uid );
			if( idIndex < 0 )
				return false;
		}

		m_Loading.Clear();
		return true;
	}

	bool CleanUp_Loading2()
	{
		int idIndex;
		// Same rule for the file queue, checked against the file cache.
		for( int i = 0; i < m_File_Loading.Count; ++i )
		{
			idIndex = FindFileMaterial( m_File_Loading[i].file );
			if( idIndex < 0 )
				return false;
		}

		m_File_Loading.Clear();
		return true;
	}

	// 다운로드 한것이 UID와 일치하는지 확인한다
	private void SetPortraitImage( Texture2D tex, string uid )
	{
		// Each download adds a new blinking material; then every object queued for the uid gets it
		// and is enabled.
		Material mat = AddMaterial( uid, tex );

		for( int i = 0; i < m_Loading.Count; ++i )
		{
			if( m_Loading[i].uid == uid )
			{
				if( m_Loading[i].portraitObj != null )
				{
					UITexture rend = m_Loading[i].portraitObj.GetComponent<UITexture>();
					if( rend )
					{
						rend.material = mat;
						rend.enabled = true;
					}
				}
			}
		}

		// Only the height is checked. The warning goes to a CenterMsg object if one exists, with a
		// duration argument of 10.
		if( tex.height > 1024 )
		{
			GameObject msg = GameObject.Find( "CenterMsg" );
			if( msg != null )
			{
				ShortTimeMessage sms = msg.GetComponent<ShortTimeMessage>();
				sms.SetMessage( "경고. " + uid + "의 이미지 크기가 1024를 넘습니다.", 10 );
			}
		}

		CleanUp_Loading();
	}

	// request File
	private void recvImageFile( Texture2D tex, string uid )
	{
		SetPortraitImage( tex, uid );

		// While any save is pending, only uids recorded in m_SaveUid are written, each once. When
		// none is pending, the account's own uid and the listed ids are saved under the icon_level
		// prefix with the account's atj value appended.
		if( m_SaveUid.Count > 0 )
		{		// 파일로 저장한다
			string filename;
			if(m_SaveUid.TryGetValue( uid, out filename ))
			{
				SavePortraitToFile( tex, filename );
				m_SaveUid.Remove( uid );
			}
		}
		else {
			if (uid == GlobalData.myAccountInfo.idPosition || uid == "0.0f" || uid == "idPosition")
				SavePortraitToFile(tex, "Textures/icon_level" + GlobalData.myAccountInfo.atj);
		}
	}

	private void recvImageFile2( Texture2D tex, string filename )
	{
		// Each delivery adds a new file material, even if the file is already cached.
		Material mat = AddFileMaterial( filename, tex );
		
		for( int i = 0; i < m_File_Loading.Count; ++i )
		{
			if( m_File_Loading[i].file == filename )
			{
				if( m_File_Loading[i].portraitObj != null )
				{
					SetPhotoFrame( m_File_Loading[i].portraitObj, mat );
				}
			}
		}
		CleanUp_Loading2();
	}
	
	// Texture 확인을 위한 임시 
	public void FilePortrait_AddTexture( string filename, Texture2D thumTex, Texture2D mainTex )
	{
		// Registers the thumbnail under the icon_level-prefixed name and the main texture under
		// the plain name, so later SetFilePortrait calls for either name hit the cache.
		AddFileMaterial( "Textures/icon_level" + filename, thumTex );
		AddFileMaterial( filename, mainTex );
	}

	/// <summary>
	/// The material must carry a Texture2D main texture, which is read for sizing.
	/// </summary>
	void SetPhotoFrame( GameObject obj, Material mat )
	{
		UITexture rend = obj.GetComponent<UITexture>();
		
		Texture2D tex = (Texture2D)mat.mainTexture;

		// 크기에 맞게 texture 조절
		if( obj.name == "FilePortraitBKG" )
		{
			// Aspect ratios; the longer side is scaled up from 512 and capped at 640. A 1024x512
			// texture gives 1024 wide, capped to 640x320; a 512x1024 one gives 320x640; a square
			// stays 512x512.
			float height = (float)tex.height / tex.width;
			float width = (float)tex.width / tex.height;
			
			Vector3 vScale = new Vector3( 512.0f, 512.0f, 1.0f );

			if( tex.width > tex.height )
			{
				vScale.x = vScale.y * width;
				if( vScale.x > 640.0f )
				{
					vScale.x = 640.0f;
					vScale.y = vScale.x * height;
				}
			}
			else {
				vScale.y = vScale.x * height;
				if( vScale.y > 640.0f )
				{
					vScale.y = 640.0f;
					vScale.x = vScale.y * width;
				}
			}

			rend.gameObject.transform.localScale = vScale;

			GameObject goNeedleEffect = GameObject.Find(rend.gameObject.name + "_NeedleEffect");

			if( goNeedleEffect )
			{
				// The needle effect is 10 units larger than the portrait on x and y.
				goNeedleEffect.transform.localScale = vScale + new Vector3( 10.0f, 10.0f, 0.0f );
			}

			GameObject goBrightEffect = GameObject.Find(rend.gameObject.name + "_BrightEffect");
			
			if( goBrightEffect )
			{
				goBrightEffect.transform.localScale = vScale;
			}

			// Invoked once and then cleared, so it fires for the first FilePortraitBKG load after
			// it is set.
			if( FuncAlbumLoaded != null )
			{
				FuncAlbumLoaded( obj );
				FuncAlbumLoaded = null;
			}
		}
	
		// 보정후 달기 위해서 up은 후로 미룸
		if( rend.material != mat )
		{
			// The material is assigned after the resize, and the object ends up enabled in either
			// branch.
			rend.material = mat;
			rend.enabled = true;
		} // material check
		
		else
		{
			if( rend.enabled == false )
			{
				rend.enabled = true;
			}
		}
	}

	/// <summary>
	/// Empties both queues. Loads already started still fill the caches, but no object is updated.
	/// </summary>
	public void CancelPortrait()
	{
		m_Loading.Clear();
		m_File_Loading.Clear();
	}

	public int GetLoadingFileCount()
	{
		return m_File_Loading.Count;
	}

	// 인수로 들어온 obj에 대해서 로딩중인 uid 를 취소한다.
	public void CancelPortraitObject(GameObject obj)
	{
		if( obj != null )
		{
			// Walked backwards so RemoveAt does not skip entries; every entry for this object is
			// removed, whatever its uid.
			for(int i = m_Loading.Count - 1; i >= 0; i-= 1)
			{
				if(m_Loading[i].portraitObj == obj)
				{
					m_Loading.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// Same as CancelPortraitObject, for the file queue.
	/// </summary>
	public void CancelFilePortraitObject(GameObject obj)
	{
		if( obj != null )
		{
			for(int i = m_File_Loading.Count - 1; i >= 0; i-= 1)
			{
				if(m_File_Loading[i].portraitObj == obj)
				{
					m_File_Loading.RemoveAt(i);
				}
			}
		}
	}

    /// <summary>
    /// Texture 를 파일로 저장한다 PNG와 JPG를 지원한다.
    /// </summary>
    /// <param name="tex">Tex.</param>
    /// <param name="fileName">File name.</param>
    private void SavePortraitToFile( Texture2D tex, string fileName )
    {
        // Nothing is written for a null texture. The path is photoPath + fileName, joined by plain
        // concatenation. SetPortrait checks the same form with FileInfo, so a saved file is found
        // on the next call.
        if (tex != null)
        {
            // 폴더 체크 및 폴더 생성 
            DirectoryInfo di = new DirectoryInfo(GlobalData.photoPath);

            if (!di.Exists)
            {
                di.Create();
            } // if

            // 파일명으로 확장자 체크
            string extension = Path.GetExtension(fileName).ToUpper();

            // The extension test ignores case; names ending in anything other than .png or .jpg
            // are not written.
            if (extension == ".PNG")
            {
                // PNG
                byte[] bytes = tex.EncodeToPNG();

                System.IO.File.WriteAllBytes(GlobalData.photoPath + fileName, bytes);
            } // if
            else if (extension == ".JPG")
            {   // JPG
                // JPG quality is fixed at 75.
                JPGEncoder encoder = new JPGEncoder(tex.GetPixels(), tex.width, tex.height, 75.0f);
                encoder.doEncoding();

                byte[] bytes = encoder.GetBytes();

                System.IO.File.WriteAllBytes(GlobalData.photoPath + fileName, bytes);
            } // else
        } // if
    }

	
    /// <summary>
    /// Destroys both caches, then nulls the caches, the queues, m_SaveUid and m_PhotoFrameUid.
    /// After this, Update returns early and other methods that touch them throw
    /// NullReferenceException.
    /// </summary>
    public void ReleaseAsset() 
    {
		// clean up
		ClearMaterial();
		ClearFileMaterial(0);

		m_SaveUid.Clear();
		m_SaveUid = null;
		
		m_PhotoFrameUid.Clear();
		m_PhotoFrameUid = null;

		m_File_Loading.Clear();
		m_File_Loading = null;

		m_Loading.Clear();
		m_Loading = null;

		m_MaterialList.Clear();
		m_MaterialList = null;

		m_File_MaterialList.Clear();
		m_File_MaterialList = null;
    } 

    /// <summary>
    /// Nulls the same collections as ReleaseAsset but does not call ClearMaterial, so uid materials
    /// are dropped from the list without being destroyed here.
    /// </summary>
    public void ReleaseAsset2() 
    {
		// clean up
		ClearFileMaterial(int.MaxValue);

		m_SaveUid.Clear();
		m_SaveUid = null;
		
		m_PhotoFrameUid.Clear();
		m_PhotoFrameUid = null;

		m_File_Loading.Clear();
		m_File_Loading = null;

		m_Loading.Clear();
		m_Loading = null;

		m_MaterialList.Clear();
		m_MaterialList = null;

		m_File_MaterialList.Clear();
		m_File_MaterialList = null;
    }
}
