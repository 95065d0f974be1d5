// Stands in for NGUI's BetterList<T> (NGUI, a Unity UI library): a growable list whose buffer and size are
// open to the caller, as the label geometry code (UIWidget.OnFill and its overrides) uses it.
public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public void Add(T item)
	{
		if (buffer == null) buffer = new T[8];
		else if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}
}
