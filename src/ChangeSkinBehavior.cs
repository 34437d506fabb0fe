/*
 * Swaps the material on every MeshRenderer under this object for one loaded from a material config
 * id, and can put back the materials recorded the first time. The originals are captured once, in
 * Start or in the first ChangeMaterial call if that comes earlier, and keyed by renderer order.
 * The loaded material is kept in resMat and destroyed when it is replaced, reset or the component
 * is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeSkinBehavior : MonoBehaviour
{
    /// <summary>
    /// Maps each renderer's index in GetComponentsInChildren order to its original shared material;
    /// ResetMaterial looks originals up by that same order.
    /// </summary>
    private Dictionary<int, Material> mDictMatOriginal;
    private bool mInit = false;

    private ResMaterial resMat = null;

    void Start()
    {
        if (!mInit)
        {
            mDictMatOriginal = new Dictionary<int, Material>();
            GetAllMaterials();
            mInit = true;
        }
    }
    void OnDestroy()
    {
        if (resMat != null)
        {
            resMat.Destroy();
        }
        resMat = null;
    }
    //获得当前资源树上的所有材质
    private void GetAllMaterials()
    {
        MeshRenderer[] meshRenders =
            this.gameObject.GetComponentsInChildren<MeshRenderer>(true);

        if (null != meshRenders)
        {
            // Dictionary.Add throws on a repeated key, so this must run only once per instance,
            // which mInit guards.
            for (int i = 0; i < meshRenders.Length; i++)
                mDictMatOriginal.Add(i, meshRenders[i].sharedMaterial);
        }
    }

    /// <summary>
    /// 替换场景中的材质球
    /// </summary>
    /// <param name="materialId">新的材质配置ID</param>
    public void ChangeMaterial(string materialId)
    {
        if (string.IsNullOrEmpty(materialId))
        {
            return;
        }

        int mtlId = 0;
        try
        {
            // A non-numeric id such as "abc" makes int.Parse throw, and the method returns with
            // the materials unchanged.
            mtlId = int.Parse(materialId);
        }
        catch
        {
            return;
        }

        MaterialCfgUnit cfgUnit = CfgCollectorManager.Instance.pMaterialCfgReader.GetData(mtlId);
        if (cfgUnit != null)
        {
            if (!mInit)
            {
                mDictMatOriginal = new Dictionary<int, Material>();
                GetAllMaterials();
                mInit = true;
            }
            if (resMat != null)
            {
                // The previously swapped material is destroyed before the new one loads, so at
                // most one loaded material is held at a time.
                resMat.Destroy();
            }
            resMat = ObjectLoader.LoadMaterial(cfgUnit.pResPath);

            MeshRenderer[] meshRenders =
                this.gameObject.GetComponentsInChildren<MeshRenderer>(true);

            if (null != meshRenders)
            {
                for (int i = 0; i < meshRenders.Length; i++)
                    meshRenders[i].sharedMaterial = resMat.pMaterial;
            }
        }
    }

    /// <summary>
    /// 还原材质球
    /// </summary>
    public void ResetMaterial()
    {
        // Puts back the materials saved on first use, then releases the swapped material.
        MeshRenderer[] meshRenders =
            this.gameObject.GetComponentsInChildren<MeshRenderer>(true);

        if (null != meshRenders)
        {
            for (int i = 0; i < meshRenders.Length; i++)
                meshRenders[i].sharedMaterial = mDictMatOriginal[i];
        }
        if (resMat != null)
        {
            resMat.Destroy();
        }
        resMat = null;
    }
}
