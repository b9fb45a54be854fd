/*
 * One on/off row in the push settings list. A click flips the state, sets the label and starts a
 * 0.15-second slide of the toggle knob, which Update plays. Clicks during a slide are ignored. The
 * state is kept in this component only.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class PushSettingElement : MonoBehaviour
    {
        public Text Desc;
        public Button ToggleBtn;
        public Text ToggleTxt;

        private RectTransform _toggleRect;
        private bool _toggleState = true;
        private bool _isMoving;
        private float _moveTimer;
        private const float MoveTime = 0.15f;

        // Use this for initialization
        void Start()
        {
            _toggleRect = ToggleBtn.transform as RectTransform;
            ToggleBtn.onClick.AddListener(OnClickToogle);
        }

        // Update is called once per frame
        void Update()
        {
            if (_isMoving)
            {
                _moveTimer += UnityEngine.Time.deltaTime;
                if (_toggleState)
                {
                    // Turning on slides the knob from x 61 to x -61. Lerp clamps its factor, so a
                    // timer of 0.10 puts the knob near x -20, and the last frame lands exactly on
                    // the end point.
                    _toggleRect.anchoredPosition = Vector2.Lerp(new Vector2(61, 0), new Vector2(-61, 0), _moveTimer / MoveTime);
                }
                else
                {
                    _toggleRect.anchoredPosition = Vector2.Lerp(new Vector2(-61, 0), new Vector2(61, 0), _moveTimer / MoveTime);
                }

                if (_moveTimer > MoveTime)
                {
                    _isMoving = false;
                }
            }
        }

        void OnClickToogle()
        {
            if (_isMoving)
            {
                return;
            }

            _isMoving = true;
            _moveTimer = 0f;
            _toggleState = !_toggleState;
            // 开 means on and 关 means off.
            ToggleTxt.text = _toggleState ? "开" : "关";
        }

        public void SetDesc(string desc)
        {
            Desc.text = desc;
        }
    }
}
