/*
 * Keeps ColoredLine3 objects in a growable array and offers list operations, index access,
 * sorting, binary search and an optional no-duplicates mode. All state lives in one nested Data
 * object holding the array, the element count and the uniqueness flag. The list, its enumerators
 * and any read-only wrapper made by ReadOnly all reference that object rather than copying it, so
 * changes made through the list show up in the wrapper. IndexOf, Contains, Remove and the
 * duplicate checks compare object identity, not values. Mutating members are virtual so the
 * read-only subclass can replace them with ones that throw NotSupportedException.
 */
namespace Brivelin.CyVisu.Collections
{
 using System;
 using System.Collections;
 using Brivelin.PrilaZo;
 using Brivelin.CyVisu.Public;
 /// <summary>
 /// The non-generic IList members cast their object arguments to ColoredLine3, so an argument of
 /// another type fails with InvalidCastException.
 /// </summary>
 [Serializable]public class ColoredLine3List:IColoredLine3List,IColoredLine3Collection,IList,ICollection,IEnumerable,ICloneable
 {
  /// <summary>
  /// Shared backing store: Items may be longer than Count, and slots from Count onward are kept
  /// null. CheckTargetArray returns early when arrayIndex and Count are both zero, so an empty list
  /// can be copied into a zero-length array that the arrayIndex &lt; array.Length test would
  /// otherwise reject. EnsureCapacity starts at DefaultCapacity for an empty array and otherwise
  /// doubles, taking the requested minimum if that is larger: Length 16 with a minimum of 56
  /// doubles to 32, which is then raised to 56. SetCapacity(0) allocates DefaultCapacity slots
  /// rather than an empty array.
  /// </summary>
  [Serializable][NineRays.Obfuscator
.NotObfuscate]
private sealed 
class Data{[NineRays.Obfuscator
.NotObfuscate]
public
const int DefaultCapacity=16;[NineRays.Obfuscator
.NotObfuscate]
public ColoredLine3[]Items;[NineRays.Obfuscator
.NotObfuscate]
public int Count;[NineRays.Obfuscator
.NotObfuscate]
public bool IsUnique;public void CheckTargetArray(Array array,int arrayIndex){if(array==null){throw new BaseArgumentNullException("array");}if(array.Rank>1){throw new ArgumentException("Argument cannot be multidimensional.","array");}if((arrayIndex==0)&&(Count==0)){return;}if(arrayIndex<0){throw new BaseArgumentOutOfRangeException("arrayIndex",arrayIndex,"Argument cannot be negative.");}if(arrayIndex>=array.Length){throw new ArgumentException("Argument must be less than array length.","arrayIndex");}if(Count>(array.Length-arrayIndex)){throw new ArgumentException("Argument section must be large enough for collection.","array");}}public void EnsureCapacity(int minimum){int newCapacity=(Items.Length==0)?DefaultCapacity:(Items.Length*2);if(newCapacity<minimum){newCapacity=minimum;}SetCapacity(newCapacity);}public void SetCapacity(int capacity){if(capacity==Items.Length){return;}if(capacity==0){Items=new ColoredLine3[DefaultCapacity];return;}ColoredLine3[]newItems=new ColoredLine3[capacity];Array.Copy(Items,newItems,Count);Items=newItems;}}
/// <summary>
/// Saves Count at creation as its version, and MoveNext throws once Count differs from it.
/// Otherwise MoveNext advances while the index stays below the saved count. Current throws before
/// the first MoveNext and after the end. Reset re-reads Count and returns to before the first
/// element.
/// </summary>
[Serializable]private sealed 
class ColoredLine3ListEnumerator:IColoredLine3Enumerator,IEnumerator{
 readonly Data _data;
 int _index;int _version;internal ColoredLine3ListEnumerator(Data d){_data=d;_version=d.Count;_index=-1;}public ColoredLine3 Current{get{if((_index<0)||(_index>=_data.Count)){throw new InvalidOperationException("Enumerator is not on a collection element.");}return _data.Items[_index];}}object IEnumerator.Current{
get{
return this.Current;}}public bool MoveNext(){if(_version!=_data.Count){throw new InvalidOperationException("Enumerator invalidated by modification to collection.");}return(++_index)<_version;}public void Reset(){_version=_data.Count;_index=-1;}
}

/// <summary>
/// A view over another list's Data, so reads go through the base members. Every member that would
/// change elements, capacity or the uniqueness flag throws NotSupportedException.
/// </summary>
private sealed 
class ReadOnlyColoredLine3List:ColoredLine3List{
 public ReadOnlyColoredLine3List(Data data):
base(data){}public override int Capacity{get{return base.Capacity;}
set{throw new NotSupportedException("Read-only collections cannot be modified.");}}public override bool IsFixedSize{
get{
return true;}}public override bool IsReadOnly{
get{
return true;}}public override bool IsUnique{get{return base.IsUnique;}
set{throw new NotSupportedException("Read-only collections cannot be modified.");}}public override ColoredLine3 this[int index]{get{return base[index];}
// Copies the data through the base Clone and then wraps the copy, so the result is a new read-only
// list that no longer follows the source.
set{throw new NotSupportedException("Read-only collections cannot be modified.");}}public override int Add(ColoredLine3 value){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void AddRange(ColoredLine3List collection){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void AddRange(ColoredLine3[] array){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void Clear(){throw new NotSupportedException("Read-only collections cannot be modified.");}public override object Clone(){ColoredLine3List clone=(ColoredLine3List)base.Clone();return new ReadOnlyColoredLine3List(clone._data);}public override void Insert(int index,ColoredLine3 value){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void RemoveAt(int index){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void RemoveRange(int index,int count){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void Reverse(){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void Reverse(int index,int count){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void Sort(){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void Sort(IComparer comparer){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void Sort(int index,int count,IComparer comparer){throw new NotSupportedException("Read-only collections cannot be modified.");}public override void TrimToSize(){throw new NotSupportedException("Read-only collections cannot be modified.");}
}

/// <summary>
/// The private constructor shares the given Data and is used by the read-only wrapper. The int
/// constructor accepts 0 and leaves an empty array, which the first Add grows to DefaultCapacity.
/// The copy constructors size the array to the source count and fill it through AddRangeImpl while
/// uniqueness is still off, so duplicates are copied as they are. Setting Capacity below Count
/// throws.
/// </summary>
[NineRays.Obfuscator
.NotObfuscate]readonly Data _data;private ColoredLine3List(Data d){_data=d;}public ColoredLine3List(){_data=new Data();_data.Items=new ColoredLine3[Data.DefaultCapacity];}public ColoredLine3List(int capacity){if(capacity<0){throw new BaseArgumentOutOfRangeException("capacity",capacity,"Argument cannot be negative.");}_data=new Data();_data.Items=new ColoredLine3[capacity];}public ColoredLine3List(ColoredLine3List collection){if(collection==null){throw new BaseArgumentNullException("collection");}_data=new Data();_data.Items=new ColoredLine3[collection.Count];AddRangeImpl(collection._data.Items,collection.Count);}public ColoredLine3List(ColoredLine3[]array){if(array==null){throw new BaseArgumentNullException("array");}_data=new Data();_data.Items=new ColoredLine3[array.Length];AddRangeImpl(array,array.Length);}public virtual int Capacity{get{return _data.Items.Length;}set{if(value<_data.Count){throw new BaseArgumentOutOfRangeException("Capacity",value,"Value cannot be less than Count.");}_data.SetCapacity(value);}}public int Count{
get{
return
this._data.Count;}}public virtual bool IsFixedSize{
get{
return false;}}public virtual bool IsReadOnly{
get{
return false;}}public bool IsSynchronized{
get{
// Turning IsUnique on first checks the present elements and throws if any reference appears twice,
// leaving the flag off. Turning it off does no check. In unique mode the indexer setter accepts a
// reference that already sits at the same index and rejects one found at another index.
return false;}}public virtual bool IsUnique{get{return _data.IsUnique;}set{if(value==_data.IsUnique){return;}if(value){AssertUnique();}_data.IsUnique=value;}}public virtual ColoredLine3 this[int index]{get{if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"ColoredLine3Collection.get[]: Argument cannot be negative.");}if(index>=_data.Count){throw new BaseArgumentOutOfRangeException("index",index,"ColoredLine3Collection.get[]: Argument must be less than Count.");}return _data.Items[index];}set{if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"ColoredLine3Collection.set[]: Argument cannot be negative.");}if(index>=_data.Count){throw new BaseArgumentOutOfRangeException("index",index,"ColoredLine3Collection.set[]: Argument must be less than Count.");
}if(_data.IsUnique){AssertUnique(value,index);}

_data.Items[index]=value;}}object IList.this[int index]{
get{
return
this[index];
}set{
this[index]
=(ColoredLine3)value;
}}public object SyncRoot{
get{
// SyncRoot returns the shared Data, so a list and its read-only wrappers lock on the same object.
// Add grows the array only when it is full and returns the new element's index, which is the Count
// before the increment. BinarySearch passes Count as the length so unused slots are never
// compared, and the range must already be sorted by the same comparer. Clear nulls only the used
// slots and keeps the capacity.
return
this._data;}}public virtual int Add(ColoredLine3 value){if(_data.IsUnique){AssertUnique(value);}int added=_data.Count;if(added==_data.Items.Length){_data.EnsureCapacity(added+1);}_data.Items[added]=value;return _data.Count++;}int IList.Add(object value){return Add((ColoredLine3)value);}public virtual void AddRange(ColoredLine3List collection){if(collection==null){throw new BaseArgumentNullException("collection");}AddRangeImpl(collection._data.Items,collection.Count);}public virtual void AddRange(ColoredLine3[]array){if(array==null){throw new BaseArgumentNullException("array");}AddRangeImpl(array,array.Length);}public int BinarySearch(ColoredLine3 value,IComparer comparer){return Array.BinarySearch(_data.Items,0,_data.Count,value,comparer);}public int BinarySearch(int index,int count,ColoredLine3 value,IComparer comparer){if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");}if(count<0){throw new BaseArgumentOutOfRangeException("count",count,"Argument cannot be negative.");}if((index+count)>_data.Count){throw new ArgumentException("Arguments denote invalid range of elements.");}return Array.BinarySearch(_data.Items,index,count,value,comparer);}public virtual void Clear(){if(_data.Count==0){return;
}Array.Clear(_data.Items,0,_data.Count);
// Clone is shallow, sharing element references, and copies IsUnique. Copy calls Clone on each
// non-null element and leaves IsUnique off. Insert treats index == Count as an append and first
// moves the tail up: with Count 3 and index 1, items 1..2 move to 2..3. RemoveAt lowers Count,
// moves the tail down and nulls the freed slot. RemoveRange with index 2 and count 3 on 10 items
// leaves Count 7, moves items 5..9 to 2..6 and clears slots 7..9.
_data.Count=0;}public virtual object Clone(){ColoredLine3List clone=new ColoredLine3List(_data.Count);Array.Copy(_data.Items,0,clone._data.Items,0,_data.Count);clone._data.Count=_data.Count;clone._data.IsUnique=_data.IsUnique;return clone;}public bool Contains(ColoredLine3 value){return
(IndexOf(value)>=0);}bool IList.Contains(object value){return Contains((ColoredLine3)value);}public ColoredLine3List Copy(){int count=_data.Count;ColoredLine3List target=new ColoredLine3List(count);ColoredLine3[]source=_data.Items;ColoredLine3[]targetItems=target._data.Items;for(int i=0;i<count;i++){if(source[i]!=null){targetItems[i]=(ColoredLine3)source[i].Clone();}}target._data.Count=count;return target;}public void CopyTo(ColoredLine3[]array){((ICollection)this).CopyTo(array,0);}public void CopyTo(ColoredLine3[]array,int arrayIndex){((ICollection)this).CopyTo(array,arrayIndex);
}void ICollection.CopyTo(Array array,int arrayIndex){_data.CheckTargetArray(array,arrayIndex);Array.Copy(_data.Items,0,array,arrayIndex,_data.Count);}public IColoredLine3Enumerator GetEnumerator(){return new ColoredLine3ListEnumerator(_data);}IEnumerator IEnumerable.GetEnumerator(){return
(IEnumerator)GetEnumerator();}public int IndexOf(ColoredLine3 value){int count=_data.Count;ColoredLine3[]items=_data.Items;if(value==null){for(int i=0;i<count;i++){if(items[i]==null){return i;}}return-1;}for(int i=0;i<count;i++){if(ReferenceEquals(value,items[i])){return i;}}return-1;}int IList.IndexOf(object value){return IndexOf((ColoredLine3)value);}public virtual void Insert(int index,ColoredLine3 value){int count=_data.Count;if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
}if(index>count){throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot exceed Count.");}if(_data.IsUnique){AssertUnique(value);}if(count==_data.Items.Length){_data.EnsureCapacity(count+1);}if(index<count){Array.Copy(_data.Items,index,_data.Items,index+1,count-index);}_data.Items[index]=value;_data.Count++;}void IList.Insert(int index,object value){Insert(index,(ColoredLine3)value);}public static ColoredLine3List ReadOnly(ColoredLine3List collection){if(collection==null){throw new BaseArgumentNullException("collection");}return new ReadOnlyColoredLine3List(collection._data);}public void Remove(ColoredLine3 value){int index=IndexOf(value);if(index>=0){RemoveAt(index);
}}void IList.Remove(object value){Remove((ColoredLine3)value);}public virtual void RemoveAt(int index){if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");}if(index>=_data.Count){throw new BaseArgumentOutOfRangeException("index",index,"Argument must be less than Count.");

}int lastIndex=--_data.Count;ColoredLine3[]items=_data.Items;if(index<lastIndex){Array.Copy(items,index+1,items,index,lastIndex-index);}items[lastIndex]=null;
}public virtual void RemoveRange(int index,int count){if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");}if(count<0){throw new BaseArgumentOutOfRangeException("count",count,"Argument cannot be negative.");}if((index+count)>_data.Count){throw new ArgumentException("Arguments denote invalid range of elements.");}if(count==0){return;}_data.Count-=count;if(index<_data.Count){Array.Copy(_data.Items,index+count,_data.Items,index,_data.Count-index);}Array.Clear(_data.Items,_data.Count,count);
}public virtual void Reverse(){if(_data.Count>1){Array.Reverse(_data.Items,0,_data.Count);}}public virtual void Reverse(int index,int count){if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");}if(count<0){throw new BaseArgumentOutOfRangeException("count",count,"Argument cannot be negative.");}if((index+count)>_data.Count){throw new ArgumentException("Arguments denote invalid range of elements.");}if(count<=1||_data.Count<=1){return;}Array.Reverse(_data.Items,index,count);}public virtual void Sort(){
// All sort and reverse calls act only on the first Count slots and do nothing for one element or
// fewer. TrimToSize on an empty list with a non-empty array gives it DefaultCapacity slots rather
// than none. In unique mode, AddRangeImpl checks every incoming item against the list and against
// earlier items in the same batch before copying anything, so a batch that fails adds nothing.
if(_data.Count>1){Array.Sort(_data.Items,0,_data.Count);}}public virtual void Sort(IComparer comparer){if(_data.Count>1){Array.Sort(_data.Items,0,_data.Count,comparer);}}public virtual void Sort(int index,int count,IComparer comparer){if(index<0){throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");}if(count<0){throw new BaseArgumentOutOfRangeException("count",count,"Argument cannot be negative.");}if((index+count)>_data.Count){throw new ArgumentException("Arguments denote invalid range of elements.");
}if(count<=1||_data.Count<=1){return;}Array.Sort(_data.Items,
index,count,comparer);}public ColoredLine3[]ToArray(){ColoredLine3[]array=new ColoredLine3[_data.Count];Array.Copy(_data.Items,array,_data.Count);return array;}public virtual void TrimToSize(){_data.SetCapacity(_data.Count);}private void AddRangeImpl(ColoredLine3[]items,int count){if(count==0){return;}if(_data.IsUnique){for(int i=0;i<count;i++){AssertUnique(items[i]);for(int j=0;j<i;j++){if(ReferenceEquals(items[j],items[i])){throw new NotSupportedException("Unique collections cannot contain duplicate elements.");}}}}if((_data.Count+count)>_data.Items.Length){_data.EnsureCapacity(_data.Count+count);}Array.Copy(items,0,_data.Items,_data.Count,count);_data.Count+=count;}private void AssertUnique(){ColoredLine3[]items=_data.Items;
// Walks from the last element down to index 1 and fails on element n when IndexOf finds the same
// reference earlier. It throws InvalidOperationException, whereas the single-value checks used by
// Add, Insert and the indexer throw NotSupportedException.
for(int n=_data.Count-1;n>0;n--){if(IndexOf(items[n])<n){throw new
InvalidOperationException("Collection cannot contain duplicate elements.");
}}}private void AssertUnique(ColoredLine3 value){if(IndexOf(value)>=0){throw new NotSupportedException("Unique collections cannot contain duplicate elements.");}}private void AssertUnique(ColoredLine3 value,int index){int indexOf=IndexOf(value);if((indexOf>=0)&&(indexOf!=index)){throw new
NotSupportedException("Unique collections cannot contain duplicate elements.");
}}}
}
