using System.Xml;

/// <summary>
/// A job extension that writes its state as attributes of the job's saved element and reads it back.
/// </summary>
public interface ISaveableJob
{
	void GetSaveData(ref XmlWriter Writer);

	void LoadData(XmlReader Reader);
}
