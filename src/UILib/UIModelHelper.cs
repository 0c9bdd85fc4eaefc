using UnityEngine;

namespace UILib
{
    /// <summary>
    /// A slot of a view that shows an item's model (GameModelHelper) as its child: a role's or pet's model, the default
    /// figure for another kind, nothing for no item.
    /// </summary>
    public class UIModelHelper : MonoBehaviour
    {
        public GameObject m_model;

        /// <summary>
        /// isPlayAnimation plays the model's entrance ("show") when it has an Animator.
        /// </summary>
        public void init(Item item, bool isPlayAnimation)
        {
            if (m_model != null) Destroy(m_model);
            m_model = null;
            if (item == null) return;
            if (item.tag == TagString.Role || item.tag == TagString.Pet)
            {
                m_model = GameModelHelper.getGameModelHelperByItemIDStart(item.tag == TagString.Role ? ItemIDCustom.ROLE : ItemIDCustom.Pet1).LoadModel(item.itemId);
            }
            else
            {
                m_model = Instantiate(Resources.Load<GameObject>("Models/Default2D"));
            }
            m_model.transform.SetParent(transform, false);
            if (isPlayAnimation) PlayAnimation("show");
        }

        public void PlayAnimation(string stateName)
        {
            Animator animator = m_model != null ? m_model.GetComponentInChildren<Animator>() : null;
            if (animator != null) animator.Play(stateName);
        }
    }
}
