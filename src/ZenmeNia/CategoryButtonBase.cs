/*
 * Radio-style category buttons: one static curSelectButton is shared across every Group. Clicking
 * a button deselects the current one, selects the clicked one and runs the SelectAction hook. Each
 * button adds itself to a static per-Group list on Start. Destroyed entries are pruned on a later
 * Awake or on unregister.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	public class CategoryButtonBase : TallenorUINormalButton
	{
		private static Dictionary<int, List<CategoryButtonBase>> CategoryButtonsContainer;

		[SerializeField]
		private int Group;

		[SerializeField]
		private bool defaultSelect;

		[SerializeField]
		private GameObject normalState;

		[SerializeField]
		private GameObject selectState;

		private static CategoryButtonBase curSelectButton;


		protected override void Awake()
		{
			base.Awake();
			// The container is static and outlives the buttons in it, so later Awakes prune
			// entries whose objects were destroyed.
			if (CategoryButtonsContainer == null)
			{
				CategoryButtonsContainer = new Dictionary<int, List<CategoryButtonBase>>();
			}
			else
				CheckContainer();
		}

		static void CheckContainer()
		{
			foreach (var buttons in CategoryButtonsContainer.Values)
			{
				for (int i = buttons.Count - 1; i >= 0; i--)
				{
					// Unity's overloaded == reports destroyed components as null. The loop runs
					// backwards so removals don't shift unvisited indices.
					if (buttons[i] == null)
					{
						buttons.Remove(buttons[i]);
					}
				}
			}
		}

		protected override void OnUnRegister()
		{
			CheckContainer();
			base.OnUnRegister();
		}

		private void addButton()
		{
			if (CategoryButtonsContainer.ContainsKey(Group) == false)
			{
				CategoryButtonsContainer.Add(Group, new List<CategoryButtonBase>());
			}
			var list = CategoryButtonsContainer[Group];
			list.Add(this);
		}

		protected override void Start()
		{
			base.Start();
			addButton();
			if (defaultSelect)
			{
				// If two buttons have defaultSelect, the one whose Start runs last ends up
				// selected.
				if (curSelectButton != null)
					curSelectButton.SetSelect(false);
				SetSelect(true);
				curSelectButton = this;
				SelectAction();
			}
		}

		protected override bool IsTouchEnabled
		{
			get
			{
                // The selected button refuses touches, so clicking it again does not re-run
                // SelectAction.
                if (curSelectButton != null && curSelectButton == this)
                {
                    return false;
                }
				return base.IsTouchEnabled;
			}
		}

		protected override void OnClick()
		{
			base.OnClick();
			if (curSelectButton != null)
			{
				curSelectButton.SetSelect(false);

			}
			SetSelect(true);
			curSelectButton = this;
			SelectAction();
		}

		public virtual void SetSelect(bool isSelect)
		{
			// Both state objects must be assigned in the inspector, or this throws.
			normalState.SetActive(!isSelect);
			selectState.SetActive(isSelect);
		}

        protected virtual void SelectAction()
        {
            
        }

    }
}
