/*
 * Keeps items in insertion order up to an optional cap and overwrites the oldest slot once the cap
 * is reached; a cap of zero means it only ever appends. _currentAddPosition marks the next slot to
 * write, and once the list is full that slot also holds the oldest item. The nested enumerator
 * uses it to map logical positions (0 = oldest) to slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class CircularList<T>
{
	private List<T> _list;
	private int _maxLength;
	private int _currentAddPosition;

	public CircularList(int maxLength = 0)
	{
		_list = new List<T>();
		_maxLength = maxLength > 0 ? maxLength : 0;
	}

	public CircularList(IEnumerable<T> collection, int maxLength = 0)
	{
		_list = new List<T>(collection);
		// The cap is raised to the initial count so no seeded item is lost. The add position
		// starts after the seeded items, or at 0 when they already fill the cap.
		_maxLength = maxLength > 0 ? Mathf.Max(maxLength, _list.Count) : 0;
		_currentAddPosition = _maxLength > 0 ? _list.Count % _maxLength : _list.Count;
	}

	public int _MaxCount
	{
		get { return _maxLength; }
	}

	public int _Count
	{
		get { return _list.Count; }
	}

	public T Add(T item)
	{
		if (_list.Count <= _currentAddPosition)
		{
			_list.Add(item);
		}
		else
		{
			_list[_currentAddPosition] = item;
		}
		// With cap 3, three adds move the position through 0, 1 and 2, then to (2+1)%3 = 0, so the
		// fourth add overwrites slot 0. Min keeps the position at Count while the list is still
		// growing.
		_currentAddPosition = _maxLength > 0 ? Mathf.Min(_list.Count, (_currentAddPosition + 1) % _maxLength) : _list.Count;
		return item;
	}

	public Enumerator GetFrontEnumerator(bool infinite = false)
	{
		return new Enumerator(this, _Count - 1, infinite);
	}

	public Enumerator GetBackEnumerator(bool infinite = false)
	{
		return new Enumerator(this, 0, infinite);
	}
	
	public class Enumerator
	{
		private CircularList<T> _list;
		private int _currentIndexInList;
		private bool _infinite;

		public Enumerator(CircularList<T> list, int startIndex, bool infinite = false)
		{
			_list = list;
			// The clamped logical start is offset by the add position: when the list is full with
			// 3 items and add position 1, logical 0 is slot 1.
			_currentIndexInList = _Valid ? (_list._currentAddPosition + Mathf.Clamp(startIndex, 0, list._Count - 1)) % list._Count : -1;
			_infinite = infinite;
		}

		public bool MoveFront()
		{
			// Without wrapping, this stops at the newest item, which sits just before the add
			// position, or in the last slot when the position has wrapped to 0.
			if (!_Valid || (!_infinite && (_currentIndexInList == _list._currentAddPosition - 1 || (_currentIndexInList == _list._Count - 1 && _list._currentAddPosition == 0))))
			{
				return false;
			}
			_currentIndexInList = ++_currentIndexInList % _list._list.Count;
			return true;
		}

		public bool MoveBack()
		{
			// Stops at the oldest item, which is at the add position once the list is full, or at
			// slot 0 while it is still growing.
			if (!_Valid || (!_infinite && (_currentIndexInList == _list._currentAddPosition || (_currentIndexInList == 0 && _list._currentAddPosition == _list._Count))))
			{
				return false;
			}
			_currentIndexInList = _currentIndexInList == 0 ? _list._Count - 1 : --_currentIndexInList;
			return true;
		}

		public bool _Valid
		{
			get { return _list._Count > 0; }
		}

		public T _Current
		{
			get { return _Valid ? _list._list[_currentIndexInList] : default(T); }
		}

		public int _CurrentIndex
		{
			get
			{
				if (!_Valid)
				{
					return -1;
				}
				int index = _currentIndexInList - _list._currentAddPosition;
				return index < 0 ? _list._Count + index : index;
			}
		}
	}
}
