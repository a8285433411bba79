/*
 * Builds a tree from the dialogue database's conversation titles split on '/' and lets the user
 * browse it by picking children, going back, clearing or typing an ID, then starts the chosen
 * conversation with a chosen character. _path holds the nodes from just below _root down to the
 * current node. Each handler changes _path and then calls Refresh, which resolves the current
 * node's conversation and rebuilds every widget from it. Display regenerates the tree before
 * showing child 0, the panel that Hide, Display and Toggle switch.
 */
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
namespace DeadIn
{
	public class CustomDialoguePopup : TPBehavior
	{
		[SerializeField] protected UILabel _currentPathDisplay;
		[SerializeField] protected UIScrollablePopupList _dialogueFullNameList;
		[SerializeField] protected UIButton _uiPopupListButton;
		[SerializeField] protected UIInput _dialogueIDDisplay;
		[SerializeField] protected UIButton _goBackButton;
		[SerializeField] protected UIButton _clearButton;
		[SerializeField] protected UIButton _okButton;
		[SerializeField] protected UIButton _cancelButton;
		[SerializeField] protected UILabel _currentActorDisplay;
		[SerializeField] protected UIPopupList _currentActorUiPopupList;
		protected string _dialogueTitle;
		protected int _conversationID = 0;
		protected Conversation _selectedConversation;
		protected CharacterEntity _currentActorSelected;

		/// <summary>
		/// Root of the title tree; it is never placed in _path, and its name is shown as the path
		/// while _path is empty.
		/// </summary>
		protected PathNode _root = new PathNode("[i]Click to browse dialogues[/i]");
		/// <summary>
		/// An empty list means the root is current.
		/// </summary>
		protected List<PathNode> _path = new List<PathNode>();

		[Space(10)]
		public CustomBattlePopupDebug DbgDataCustomBattlePopup;

		protected void Start()
		{
			_dialogueFullNameList.onChange.Add(new EventDelegate(OnDialoguePathSelected));
			_dialogueIDDisplay.onChange.Add(new EventDelegate(OnDialogueIDChanged));
			_goBackButton.onClick.Add(new EventDelegate(OnGoBackButtonClicked));
			_clearButton.onClick.Add(new EventDelegate(OnClearButtonClicked));
			_okButton.onClick.Add(new EventDelegate(OnOKButtonClicked));
			_cancelButton.onClick.Add(new EventDelegate(OnCancelButtonClicked));
			_currentActorUiPopupList.onChange.Add(new EventDelegate(OnCurrentActorSelected));
			transform
			.GetChild(0)
			.gameObject
			.SetActive(false);
			// The popup starts hidden, but widgets are filled once so they are consistent before
			// the first Display.
			Refresh();
		}

		public void Display()
		{
			GeneratePathNodesTree();
			Refresh();
			transform
			.GetChild(0)
			.gameObject
			.SetActive(true);
		}

		public void Hide()
		{
			transform
			.GetChild(0)
			.gameObject
			.SetActive(false);
		}

		public void Toggle()
		{
			if (transform.GetChild(0).gameObject.activeSelf)
			{
				Hide();
			}
			else
			{
				Display();
			}
		}

		protected void Refresh()
		{
			// The colours and the OK button all depend on whether the current node's ID resolves
			// to a conversation.
			_selectedConversation = DialogueManager.MasterDatabase.GetConversation(_CurrentNode.ConversationID);
			// Joins full names with '/': folder A followed by conversation B with ID 5 displays as
			// "A/B  [i][Dial ID: 5][/i]".
			StringBuilder pathDisplay = new StringBuilder(_path.Count > 0 ? _path[0].FullName : _root.FullName);
			for (int i = 1; i < _path.Count; ++i)
			{
				pathDisplay.Append("/" + _path[i].FullName);
			}
			_currentPathDisplay.text = pathDisplay.ToString();
			List<string> displayNames = GetCurrentNodeChildrenFullNames();
			_dialogueFullNameList.items = displayNames;
			_currentPathDisplay.color = _selectedConversation != null ? Color.green : Color.red;
			_uiPopupListButton.isEnabled = _dialogueFullNameList.items.Count > 0;
			_goBackButton.isEnabled = _path.Count > 0;
			_clearButton.isEnabled = _path.Count > 0;
			_dialogueIDDisplay.Set(_CurrentNode.ConversationID.ToString(), false);
			_dialogueIDDisplay.defaultColor = _selectedConversation != null ? Color.green : Color.red;
			_dialogueIDDisplay.activeTextColor = _selectedConversation != null ? Color.green : Color.red;
			_okButton.isEnabled = _selectedConversation != null;
			// Re-applies the held actor's name, which refreshes the label; a null actor falls back
			// to the first character.
			SelectCurrentActor(_currentActorSelected != null ? _currentActorSelected._Name : null);
			_currentActorUiPopupList.items = GetCurrentActors();
		}

		protected void OnDialoguePathSelected()
		{
			SelectCurrentNodeChild(_dialogueFullNameList.value);
			Refresh();
		}

		protected void OnDialogueIDChanged()
		{
			int id;
			// Text that is not a number is ignored, so partial typing leaves the path alone, while
			// any number replaces it, known or not.
			if (int.TryParse(_dialogueIDDisplay.value,out id))
			{
				SelectCurrentNodeByID(id);
				Refresh();
			}
		}

		protected void OnGoBackButtonClicked()
		{
			SelectCurrentNodeParent();
			Refresh();
		}

		protected void OnClearButtonClicked()
		{
			_path.Clear();
			Refresh();
		}

		protected void OnCurrentActorSelected()
		{
			SelectCurrentActor(_currentActorUiPopupList.value);
		}

		protected void OnOKButtonClicked()
		{
			Hide();
			if (_selectedConversation != null)
			{
				// The actor can still be null here when the character list is empty.
				Logic.Get().PopupsRef.DialoguePopup.StartDialogue(_selectedConversation.Title,_currentActorSelected);
			}
		}

		protected void OnCancelButtonClicked()
		{
			Hide();
		}

		protected PathNode _CurrentNode
		{
			get
			{
				return _path.Count > 0 ? _path[_path.Count - 1] : _root;
			}
		}

		protected PathNode _CurrentNodeParent
		{
			get
			{
				// Null only when the root is current.
				return _path.Count > 1 ? _path[_path.Count - 2] : (_path.Count == 1 ? _root : null);
			}
		}

		protected List<string> GetCurrentNodeChildrenFullNames()
		{
			List<string> namesArray = new List<string>();
			// A leaf has no children, so its siblings are listed instead, letting the dropdown
			// switch between conversations at the same level.
			if (_CurrentNode.Children != null)
			{
				for (int i = 0; i < _CurrentNode.Children.Count; ++i)
				{
					namesArray.Add(_CurrentNode.Children[i].FullName);
				}
			}
			else if (_CurrentNodeParent != null && _CurrentNodeParent.Children != null)
			{
				for (int i = 0; i < _CurrentNodeParent.Children.Count; ++i)
				{
					namesArray.Add(_CurrentNodeParent.Children[i].FullName);
				}
			}
			return namesArray;
		}

		protected void SelectCurrentNodeChild(string fullName)
		{
			if (_CurrentNode.Children != null)
			{
				int index = _CurrentNode.Children.FindIndex((child)=> { return child.FullName == fullName; });
				if (index > -1)
				{
					_path.Add(_CurrentNode.Children[index]);
				}
			}
			else
			{
				// The current node is a leaf, so the pick replaces it with a sibling instead of
				// descending.
				int index = _CurrentNodeParent.Children.FindIndex((child)=> { return child.FullName == fullName; });
				if (index > -1)
				{
					_path[_path.Count - 1] = _CurrentNodeParent.Children[index];
				}
			}
		}

		protected void SelectCurrentNodeParent()
		{
			if (_path.Count > 0)
			{
				_path.RemoveAt(_path.Count - 1);
			}
		}

		protected void SelectCurrentNodeByID(int id)
		{
			Conversation conversation = DialogueManager.MasterDatabase.GetConversation(id);
			if (conversation != null)
			{
				// Walks the title's segments down from the root, matching on Name: "A/B" adds node
				// A, then its child B.
				string[] splittedPath = conversation.Title.Split('/');
				_path.Clear();
				for (int i = 0; i < splittedPath.Length; ++i)
				{
					if (_CurrentNode.Children != null)
					{
						int index = _CurrentNode.Children.FindIndex((child)=> { return child.Name == splittedPath[i]; });
						if (index > -1)
						{
							_path.Add(_CurrentNode.Children[index]);
							continue;
						}
					}
					// A segment missing from the tree replaces the path with a single temporary
					// node that carries the full title and the ID.
					TPDebug.LogError(string.Format(
						"Can't find PathNode corresponding to dialogue: {0}, id: {1}. Creating temporary one",
						conversation.Title,
						conversation.id
					), null);
					_path.Clear();
					_path.Add(new PathNode(conversation.Title) { ConversationID = conversation.id });
				}
			}
			else
			{
				_path.Clear();
				// A negative ID leaves the root current. Any other unknown ID becomes a "Not
				// found" node with that ID, which Refresh shows in red.
				if (id >= 0)
				{
					_path.Add(new PathNode("Not found") { ConversationID = id });
				}
			}
		}

		public void GeneratePathNodesTree()
		{
			// Each title is walked from the root and missing nodes are created along the way, with
			// the last segment receiving the conversation ID. Existing nodes are matched by name,
			// so running this again on an unchanged database adds no duplicates.
			List<Conversation> conversations = DialogueManager.MasterDatabase.conversations;
			for (int i = 0; i < conversations.Count; ++i)
			{
				if (string.IsNullOrEmpty(conversations[i].Title))
				{
					continue;
				}
				string[] splittedPath = conversations[i].Title.Split('/');
				PathNode path = _root;
				for (int j = 0; j < splittedPath.Length; ++j)
				{
					if (path.Children == null)
					{
						path.Children = new List<PathNode>();
					}
					int index = path.Children.FindIndex((child)=> { return child.Name == splittedPath[j]; });
					if (index == -1)
					{
						path.Children.Add(new PathNode(splittedPath[j]));
					}
					// A node that was just added is the last child, so an index of -1 falls back
					// to Count-1.
					path = path.Children[index > -1 ? index : path.Children.Count - 1];
				}
				// Folder nodes keep -1. When one title is a prefix of another, as with "A" and
				// "A/B", node A gets both an ID and children.
				path.ConversationID = conversations[i].id;
			}
		}

		protected List<string> GetCurrentActors()
		{
			List<string> namesArray = new List<string>();
			for (int i = 0; i < TPSingleton<CharactersManager>.Get()._Characters.Count; ++i)
			{
				namesArray.Add(TPSingleton<CharactersManager>.Get()._Characters[i]._Name);
			}
			return namesArray;
		}

		protected void SelectCurrentActor(string name)
		{
			// There is no break, so when names repeat the last match wins.
			for (int i = 0; i < TPSingleton<CharactersManager>.Get()._Characters.Count; ++i)
			{
				if (TPSingleton<CharactersManager>.Get()._Characters[i]._Name == name)
				{
					_currentActorSelected = TPSingleton<CharactersManager>.Get()._Characters[i];
				}
			}
			// A name that matches nothing keeps the previously held actor; the first character is
			// used only when none is held.
			if (_currentActorSelected == null && TPSingleton<CharactersManager>.Get()._Characters != null && TPSingleton<CharactersManager>.Get()._Characters.Count > 0)
			{
				_currentActorSelected = TPSingleton<CharactersManager>.Get()._Characters[0];
			}
			_currentActorDisplay.text = _currentActorSelected != null ? _currentActorSelected._Name : null;
		}

		protected override void DebugInputs()
		{
			base.DebugInputs();
			if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.D))
			{
				Toggle();
			}
		}

		protected class PathNode
		{
			public string Name;
			public List<PathNode> Children;
			public int ConversationID = -1;

			public PathNode(string name)
			{
				Name = name;
				Children = null;
			}

			public string FullName
			{
				// Lists and picks match on this full name, while tree building and ID lookups
				// match Name. For example, Name "Intro" with ID 3 gives "Intro  [i][Dial ID:
				// 3][/i]".
				get { return ConversationID >= 0 ? string.Format("{0}  [i][Dial ID: {1}][/i]", Name, ConversationID) : Name; }
			}
		}

		[System.Serializable]
		public class CustomBattlePopupDebug
		{

		}
	}
}
