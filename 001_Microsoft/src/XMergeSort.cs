/// <summary>
/// Top-down merge sort over the first size entries of an XSortVar&lt;T&gt; array, ordered by key.
/// Each public call stores the array in mData, grows the shared mWork buffer when it is too small,
/// then recurses. Each half is sorted first; the left half is then copied into mWork and merged
/// back in place with the right half. Right-half elements left over at the end are already in
/// position. SortAscendEq takes the left element on equal keys, so equal keys keep their input
/// order, while SortAscend and SortDescend take the right one on ties. Sizes below 2 return
/// unchanged. Because mData and mWork are instance state, one instance must not run two sorts at
/// once.
/// </summary>
public class XMergeSort<T>
{
	private XSortVar<T>[]	mData;
	private XSortVar<T>[]	mWork;

	public XMergeSort()
	{
	}

	public XMergeSort(int size)
	{
		mWork = new XSortVar<T>[ size ];
	}

	//-------------------------------------------------------------------------

	delegate void SortFunc(int first, int last);
	private void Sort(SortFunc sortFunc, XSortVar<T>[] data, int size)
	{
		if ( size >= 2 ) {
			mData = data;

			// ワークサイズが足りないなら拡張
			if ( mWork == null || size > mWork.Length ) {
				mWork = new XSortVar<T>[ size ];
			}

			sortFunc(0, size-1);
		}
	}

	public void SortAscend(XSortVar<T>[] data, int size)
	{
		Sort(SortAscend, data, size);
	}

	public void SortAscendEq(XSortVar<T>[] data, int size)
	{
		Sort(SortAscendEq, data, size);
	}

	public void SortDescend(XSortVar<T>[] data, int size)
	{
		Sort(SortDescend, data, size);
	}

	//-------------------------------------------------------------------------

	private void SortAscend(int first, int last)
	{
		if ( first < last ) {
			int mid = (first + last) / 2;

			SortAscend(first, mid);		// 前半をソート
			SortAscend(mid+1, last);	// 後半をソート

			int i = 0;
			for ( int a = first; a <= mid; a++ ) {
				mWork[i++] = mData[ a ];
			}

			int j = 0, k = first, b = mid+1;
			while ( b <= last  &&  j < i ) {
				mData[ k++ ] = (mWork[j].key < mData[b].key) ? mWork[j++] : mData[b++];
			}

			while ( j < i ) {
				mData[ k++ ] = mWork[j++];
			}
		}
	}

	private void SortAscendEq(int first, int last)
	{
		if ( first < last ) {
			int mid = (first + last) / 2;

			SortAscendEq(first, mid);		// 前半をソート
			SortAscendEq(mid+1, last);	// 後半をソート

			int i = 0;
			for ( int a = first; a <= mid; a++ ) {
				mWork[i++] = mData[ a ];
			}

			int j = 0, k = first, b = mid+1;
			while ( b <= last  &&  j < i ) {
				mData[ k++ ] = (mWork[j].key <= mData[b].key) ? mWork[j++] : mData[b++];
			}

			while ( j < i ) {
				mData[ k++ ] = mWork[j++];
			}
		}
	}

	private void SortDescend(int first, int last)
	{
		if ( first < last ) {
			int mid = (first + last) / 2;

			SortDescend(first, mid);		// 前半をソート
			SortDescend(mid+1, last);	// 後半をソート

			int i = 0;
			for ( int a = first; a <= mid; a++ ) {
				mWork[i++] = mData[ a ];
			}

			int j = 0, k = first, b = mid+1;
			while ( b <= last  &&  j < i ) {
				mData[ k++ ] = (mWork[j].key > mData[b].key) ? mWork[j++] : mData[b++];
			}

			while ( j < i ) {
				mData[ k++ ] = mWork[j++];
			}
		}
	}
}
