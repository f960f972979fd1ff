// Stand-in for the modal popups of TabTale's SDK (IModalityManager, AppModalHandle, IModalMaskType): Add shows the
// prefab at the handle's path under a parent object of its own, below Root, over a dimming mask that takes the pointer
// when the handle is Masked; Close and CloseAllModals destroy them and raise Closed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TabTale
{
    public enum IModalMaskType { NonMasked, Masked }

    public class AppModalHandle
    {
        public AppModalHandle(string path, IModalMaskType maskType)
        {
            Path = path;
            MaskType = maskType;
        }

        public string Path { get; }
        public IModalMaskType MaskType { get; }

        /// <summary>The object that holds the shown modal; null until it is shown.</summary>
        public GameObject Parent { get; internal set; }
    }

    public interface IModalityManager
    {
        AppModalHandle Add(AppModalHandle handle, bool show, bool closeOthers);
        void Close(AppModalHandle handle);
        void CloseAllModals();
        bool IsShowing { get; }
    }

    public class ModalityManager : IModalityManager
    {
        readonly List<AppModalHandle> m_Open = new List<AppModalHandle>();

        /// <summary>Where modals are shown.</summary>
        public Transform Root { get; set; }

        public event Action<AppModalHandle> Closed;

        public bool IsShowing => m_Open.Count > 0;

        public AppModalHandle Add(AppModalHandle handle, bool show, bool closeOthers)
        {
            if (closeOthers) CloseAllModals();
            if (!show) return handle;
            GameObject prefab = Resources.Load<GameObject>(handle.Path);
            if (prefab == null) return null;
            GameObject parent = new GameObject(handle.Path);
            parent.transform.SetParent(Root, false);
            handle.Parent = parent;
            m_Open.Add(handle);
            if (handle.MaskType == IModalMaskType.Masked)
            {
                UnityEngine.UI.Image mask = new GameObject("ModalMask").AddComponent<UnityEngine.UI.Image>();
                mask.transform.SetParent(parent.transform, false);
                mask.color = new Color(0f, 0f, 0f, 0.5f);
                if (Root is RectTransform root) mask.rectTransform.sizeDelta = root.sizeDelta;
            }
            GameObject modal = UnityEngine.Object.Instantiate(prefab, parent.transform, false);
            modal.name = prefab.name;
            return handle;
        }

        public void Close(AppModalHandle handle)
        {
            if (!m_Open.Remove(handle)) return;
            UnityEngine.Object.Destroy(handle.Parent);
            Closed?.Invoke(handle);
        }

        public void CloseAllModals()
        {
            foreach (AppModalHandle handle in m_Open.ToArray()) Close(handle);
        }
    }
}
