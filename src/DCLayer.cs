using System.Collections.Generic;

/// <summary>
/// Stack of window layers; each layer is the list of object types shown together.
/// </summary>
public class DCLayer
{
	private List<List<DCObjectType>> layers = new List<List<DCObjectType>>() { new List<DCObjectType>() };

	private List<DCObjectType> topLayer {
		get { return layers[layers.Count - 1]; }
	}

	/// <summary>
	/// The layers pushed on the base layer.
	/// </summary>
	public int layerSize {
		get { return layers.Count - 1; }
	}

	public void addObjectType(DCObjectType type)
	{
		topLayer.Add(type);
	}

	public bool isExistInTopLayer(DCObjectType type)
	{
		return topLayer.Contains(type);
	}

	public void newLayer()
	{
		layers.Add(new List<DCObjectType>());
	}

	public void quitTopLayer()
	{
		foreach (DCObjectType type in topLayer.ToArray()) {
			DCObjectProvider.Instance.quitObject(type);
		}
	}

	/// <summary>
	/// Drops the top layer; the base layer is only emptied.
	/// </summary>
	public void removeTopLayer()
	{
		if (layers.Count > 1) layers.RemoveAt(layers.Count - 1);
		else topLayer.Clear();
	}

	public void startTopLayer()
	{
		foreach (DCObjectType type in topLayer.ToArray()) {
			DCObjectProvider.Instance.startupObject(type);
		}
	}

	public void quitAllContents()
	{
		foreach (List<DCObjectType> layer in layers.ToArray()) {
			foreach (DCObjectType type in layer.ToArray()) {
				DCObjectProvider.Instance.quitObject(type);
			}
		}
	}

	public void removeAllContents()
	{
		layers.Clear();
		layers.Add(new List<DCObjectType>());
	}
}
