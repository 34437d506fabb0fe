/*
 * Plays a short intro show. OnInit builds a root at Default_Game_ShowPos holding the show prefab,
 * the current role's character with its weapons and a scaled background, then plays an entry sound
 * chosen by role id. OnUpdate then counts time: at 2.5 seconds it fires screen effect 10007 once,
 * and at 3 seconds it calls the callback set through SetCallBack and stops. OnDestroy destroys the
 * created objects.
 */
using UnityEngine;

public class GameShowUnit : ObjectBase
{
    /// <summary>
    /// Public and mutable, but OnInit reads it only once to place the root, so later changes do not
    /// move a show that is already running.
    /// </summary>
    public static Vector3 Default_Game_ShowPos = new Vector3(1000, 0, 0);    
	const float TOTAL_TIME = 3f; // 動畫總時長
    const float GAME_OPENNING_TIME = 2.5f; // 闖關開場衝線金光閃閃時間
	const string GAME_SHOW_UNIT = "Prefabs/GameScene/GameShow/GameShow";
	const string GAME_SHOW_BACK_GROUND = "Prefabs/GameScene/GameShow/BackGround";	

	private OnGameShowFinish mCallBack;
	private float mTimePass;
	private bool mIsActive;

	private GameObject mRoot;
	private GameObject mGameShow;
    private GameObject mCharacter;
	private GameObject mBackground;

    /// <summary>
    /// Set when the 2.5-second effect fires, so the effect fires only once. Nothing here resets
    /// this flag or mTimePass, so one instance plays one show.
    /// </summary>
    private bool mShowGameOpenning;

    /// <summary>
    /// Holds only the last weapon instantiated. The earlier weapons are children of the character
    /// and are removed when the character is destroyed.
    /// </summary>
    private GameObject tempWeapon = null;

	public GameShowUnit()
	{
	}

	protected override void OnInit()
	{
		base.OnInit();

		// Root
		mRoot = new GameObject("GameShowUnit");
		mRoot.transform.position = Default_Game_ShowPos;

		mGameShow = GameObject.Instantiate(Resources.Load<GameObject>(GAME_SHOW_UNIT));
		if (null != mGameShow)
		{
			mGameShow.transform.parent = mRoot.transform;
		}

		// 角色
        mCharacter = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Characters/" + DataCenter.Instance.RoleDataHandle.curRoleID));
		if (null != mCharacter)
		{
			mCharacter.transform.parent = mGameShow.transform;
			mCharacter.transform.localPosition = Vector3.zero;
			mCharacter.transform.localRotation = Quaternion.identity;
			mCharacter.transform.localScale = Vector3.one;

            int curRoleId = DataCenter.Instance.RoleDataHandle.curRoleID;
            int weaponState = DataCenter.Instance.RoleDataHandle.RoleWeaponStateDic[curRoleId];
            // Every configured weapon node gets the same prefab, loaded from
            // "Prefabs/Weapons/<role id>/<weapon state>". For example, role 1101 in state 2 loads
            // "Prefabs/Weapons/1101/2".
            for (int i = 0; i < ConfigDataT<TDRoleData>.dataMap[curRoleId].weaponNode.Count; ++i)
            {
                string path = "Prefabs/Weapons/" + curRoleId + "/" + weaponState;
              
                // 添加武器模型
                Transform weaponNode = mCharacter.transform.Find(ConfigDataT<TDRoleData>.dataMap[curRoleId].weaponNode[i]);
                // A node name the character model lacks is skipped without loading anything.
                if (null != weaponNode)
                {
                    //加载武器
                    ResGameObject resWeapon = ObjectLoader.LoadGameObject(path, true);
                    if (resWeapon != null )
                    {
                        tempWeapon = GameObject.Instantiate(resWeapon.pPrefab);
                        // The loaded resource's Destroy runs right after its prefab is copied; the
                        // copy is the object that gets parented.
                        resWeapon.Destroy();
                        tempWeapon.transform.parent = weaponNode;
                        tempWeapon.transform.localPosition = Vector3.zero;
						// Role 5101 turns its weapon 105 degrees about the y axis; every other
						// role keeps the node's rotation.
						if(curRoleId.Equals(5101)){
							tempWeapon.transform.localRotation = Quaternion.Euler(new Vector3(0f,105.0f,0f));
						}else{
                        tempWeapon.transform.localRotation = Quaternion.identity;
						}
                        tempWeapon.transform.localScale = Vector3.one;
                    }

                }
            }
		}

		// 背景
		mBackground = GameObject.Instantiate(Resources.Load<GameObject>(GAME_SHOW_BACK_GROUND));
		if (null != mBackground)
		{
			mBackground.transform.parent = mRoot.transform;
			mBackground.transform.localPosition = new Vector3(0f, 1.9f, 34.3f);
			mBackground.transform.localRotation = Quaternion.identity;
			mBackground.transform.localScale = new Vector3(34.2f, 51.2f, 1f);
		}

		// Audio
        Transform mainCamTrans = CameraManager.Instance.pMainCamera.pCamera.transform;
        // Roles 1101, 2101 and 4101 play "ruchangnan", roles 3101 and 5101 play "ruchangnv", and
        // any other role plays no sound.
        switch (DataCenter.Instance.RoleDataHandle.curRoleID)
        {
            case 1101:
            case 2101:
            case 4101:
                AudioManager.Instance.PlayAudio("ruchangnan", mainCamTrans, false, true, EnumDataDef.AudioType.Sound);
                break;
            case 3101:
            case 5101:
                AudioManager.Instance.PlayAudio("ruchangnv", mainCamTrans, false, true, EnumDataDef.AudioType.Sound);
                break;
            default:
                break;
        }
	   
		// OnUpdate starts counting only after everything above has been built.
		mIsActive = true;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (null != mCharacter)
		{
			GameObject.Destroy(mCharacter);
		}

		if (null != mGameShow)
		{
			GameObject.Destroy(mGameShow);
		}

		if (null != mBackground)
		{
			GameObject.Destroy(mBackground);
		}

		if (null != mRoot)
		{
			GameObject.Destroy(mRoot);
		}

        if (tempWeapon != null)
        {
            GameObject.Destroy(tempWeapon);
        }

		mCharacter = null;
		mGameShow = null;
		mBackground = null;
		mRoot = null;
        tempWeapon = null;
	}

	public void SetCallBack(OnGameShowFinish callback)
	{
		mCallBack = callback;
	}

	protected override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);

		if (mIsActive)
		{
			mTimePass += deltaTime;

            // With 0.5-second frames, the effect fires on the fifth update (2.5) and the callback
            // on the sixth (3.0). A single long frame can fire both, with the effect first.
            if (mTimePass >= GAME_OPENNING_TIME && !mShowGameOpenning)
            {
                // 金光閃閃
                ScreenEffectManager.Instance.CreateScreenEffect(10007);
                mShowGameOpenning = true;
            }

			if (mTimePass >= TOTAL_TIME)
			{
				// A null callback is skipped, but the show still ends.
				if (mCallBack != null)
				{
					mCallBack();
				}
		
				mIsActive = false;
			}
		}
	}
}
