/*
 * Builds the push settings popup. Start wires the close button and adds six active copies of the
 * element template under the template's parent. Closing destroys the whole popup object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class PushSettingView : MonoBehaviour
    {
        public GameObject ElementTemplate;
        public Button CloseBtn;
        // Use this for initialization
        void Start()
        {
            CloseBtn.onClick.AddListener(OnClickCloseBtn);

            Transform parent = ElementTemplate.transform.parent;

            // The copies share the template's parent, and the template itself is not activated
            // here.
            GameObject ele1 = GameObject.Instantiate(ElementTemplate, parent);

            GameObject ele2 = GameObject.Instantiate(ElementTemplate, parent);
            GameObject ele3 = GameObject.Instantiate(ElementTemplate, parent);
            GameObject ele4 = GameObject.Instantiate(ElementTemplate, parent);
            GameObject ele5 = GameObject.Instantiate(ElementTemplate, parent);
            GameObject ele6 = GameObject.Instantiate(ElementTemplate, parent);

            ele1.SetActive(true);
            ele2.SetActive(true);
            ele3.SetActive(true);
            ele4.SetActive(true);
            ele5.SetActive(true);
            ele6.SetActive(true);
        }

        void OnClickCloseBtn()
        {
            // Destroying the view object removes the copied elements along with it.
            Destroy(gameObject);
        }
    }
}
