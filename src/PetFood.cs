/*
 * Shows one entry in the pet screen's food list. It looks up its food's cost and effect in
 * PetFoodData, shows the food sprite, effect text and cost icon, and reports its foodID to the
 * onClickFood delegate when tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
/// <summary>
/// 宠物界面的食物列表
/// </summary>
public class PetFood : UIElement
{

    public delegate void FoodDelegate(int id);
    public FoodDelegate onClickFood;
    public UIButton FoodBtn;
    UIImage CostType;
    UIText CostValue;
    UIText Effect;
    public int foodID {
        get;
        set;
    }

    int costID;
    int costValue;

    protected override void OnCreate()
    {
        FoodBtn = GetElement<UIButton>("FoodBtn");
        FoodBtn.OnBindEventClick(BindFoodOnclick);
        CostType = GetElement<UIImage>("CostType");
        CostValue = GetElement<UIText>("CostValue");
        Effect = GetElement<UIText>("Effect");
    }

    public void BindFoodOnclick(GameObject go)
    {
        // With no subscriber the click is ignored.
        if (onClickFood != null)
        {
            onClickFood(foodID);
        }
    }

    public void SetUI()
    {
        costID = ConfigDataT<PetFoodData>.dataMap[foodID].costID;
        costValue = ConfigDataT<PetFoodData>.dataMap[foodID].costValue;

        StringBuilder sb = new StringBuilder();
        // Sprite paths are built from ids, so foodID 3 loads Image/PetPanel/3.
        sb.AppendFormat("Image/PetPanel/{0}", foodID);
        FoodBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));
        FoodBtn.image.SetNativeSize();
        // Resetting Length reuses the builder for the next string.
        sb.Length = 0;
        // A costID of 10045 shows a flat level gain, and every other cost shows the food's expAdd
        // as experience.
        if (costID == 10045)
        {
            sb.AppendFormat("等级+1");
        }
        else
        {
            sb.AppendFormat("经验+{0}", ConfigDataT<PetFoodData>.dataMap[foodID].expAdd);
        }
                      
        Effect.SetText(sb.ToString());
        
        sb.Length = 0;
        sb.AppendFormat("Image/CommonIcon/{0}", costID);
        CostType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));


        RefreshUI();
    }

    public void RefreshUI()
    {
    }
}
