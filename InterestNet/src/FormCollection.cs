/*
 * Stores Windows Forms forms in the list that CollectionBase keeps, offering typed add, insert,
 * lookup and removal, and casting each stored object back to Form when it is read. The nested
 * FormEnumerator wraps that list's own enumerator, so foreach over the collection yields Form
 * values directly.
 */
using System;

namespace InterestNet 
{
	/// <summary>
	/// Strongly typed collection of form objects.
	/// </summary>
	[Serializable() ]
	public class FormCollection :System.Collections.CollectionBase
	{
		
		public FormCollection()
		{
		}
		
		public FormCollection(FormCollection value)
		{
			AddRange(value);
		}

		public FormCollection(System.Windows.Forms.Form[] value)
		{
			AddRange(value);
		}
		
		public System.Windows.Forms.Form this[int index]  
		{
			get  
			{
				return ((System.Windows.Forms.Form) (List[index]));
			}
			set  
			{
				List[index] = value;
			}
		}
		
		public int Add(System.Windows.Forms.Form value)  
		{
			return (List.Add(value));
		}
		
		public void AddRange(System.Windows.Forms.Form[] value) 
		{
			for (int i = 0; (i < value.Length); i = (i + 1)) 
			{
				Add(value[i]);
			}
		}
		
		/// <summary>
		/// Reads through the typed indexer, so each item is cast to Form before it is added, in its
		/// original order.
		/// </summary>
		public void AddRange(FormCollection value) 
		{
			for (int i = 0; (i < value.Count); i = (i + 1)) 
			{
				Add(value[i]);
			}
		}
		
		public bool Contains(System.Windows.Forms.Form value) 
		{
			return (List.Contains(value));
		}
		
		public void CopyTo(System.Windows.Forms.Form[] array, int index) 
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(System.Windows.Forms.Form value) 
		{
			return (List.IndexOf(value));
		}
		
		public void Insert(int index, System.Windows.Forms.Form value) 
		{
			List.Insert(index, value);
		}

		public FormEnumerator GetEnumerator() 
		{
			return new FormEnumerator(this);
		}
		
		public void Remove(System.Windows.Forms.Form value) 
		{
			List.Remove(value);
		}
		
		public class FormEnumerator :
			System.Collections.IEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			private System.Collections.IEnumerable temp;
			
			public FormEnumerator(FormCollection mappings)
			{
				// The cast to IEnumerable calls CollectionBase's untyped GetEnumerator; calling
				// mappings.GetEnumerator() would return a new FormEnumerator and recurse without
				// end.
				this.temp = ((System.Collections.IEnumerable) (mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}

			public System.Windows.Forms.Form Current 
			{
				get 
				{
					// Like the base enumerator, this is valid only after MoveNext has returned
					// true.
					return ((System.Windows.Forms.Form) (baseEnumerator.Current));
				}
			}

			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return baseEnumerator.Current;
				}
			}
			
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// The explicit interface members forward to the same base enumerator, so typed and
			/// untyped callers share one position.
			/// </summary>
			bool System.Collections.IEnumerator.MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
			
			void System.Collections.IEnumerator.Reset() 
			{
				baseEnumerator.Reset();
			}
		}
	}
}
