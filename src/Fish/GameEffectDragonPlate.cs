/*
 * Holds Inspector-assigned references for a dragon plate effect: plates, texts, glow effects,
 * needle and title; Start and Update are empty, so other code drives these fields.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class GameEffectDragonPlate : MonoBehaviour
    {

        public GameObject[] plates;
        public Text[] texts;
        public Text gainText;

        public GameObject[] arrowBlueEffect;
        public GameObject[] textBlueEffect;
        public GameObject goldEffect;
        public GameObject carrierFire;
        public GameObject plateLight;
        public GameObject needle;
        public GameObject stopEffect;
        public GameObject titleGo;
        public Text titleText;
        public GameObject img1, img2;
        public GameObject root;

        /// <summary>
        /// Hidden in the Inspector, so the 28 default stays unless code sets it.
        /// </summary>
        [HideInInspector]
        public float charWidth = 28;

        void Start()
        {

        }

        void Update()
        {

        }

    }
}
