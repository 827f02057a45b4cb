using UnityEngine;

namespace TabTale
{
    /// <summary>
    /// Base of the views. Start fills the view's [Inject] properties from the values that
    /// GameMainController bound, then adds the listeners; OnDestroy removes them.
    /// </summary>
    public class GameView : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
            GameMainController.injectionBinder.Inject(this);
            AddListeners();
        }

        protected virtual void AddListeners()
        {
        }

        protected virtual void RemoveListeners()
        {
        }

        void OnDestroy()
        {
            RemoveListeners();
        }
    }
}
