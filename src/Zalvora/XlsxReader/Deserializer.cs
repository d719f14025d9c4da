/*
 * Loads three spreadsheet tables from a tabtoy DataReader into row lists, then builds a key index
 * for each. A caller passes a config object to its top-level Deserialize. That method reads tagged
 * rows until the reader returns -1 and builds each row through a static handler delegate bound to
 * the matching Deserialize overload. Only after the last row does it fill the private dictionary,
 * so the Get…ByKey methods find nothing before Deserialize has run. Rows and timeline nodes start
 * with empty strings and lists, so a field whose tag never appears stays empty rather than null.
 */
using System.Collections.Generic;
namespace Zalvora.XlsxReader
{
	public class WordARInteractConfig
	{
		public tabtoy.Logger TableLogger = new tabtoy.Logger();
		public List<WordARInteractDefine> WordARInteract = new List<WordARInteractDefine>();
		/// <summary>
		/// Filled only at the end of Deserialize, with the same row objects the WordARInteract list
		/// holds, keyed by each row's Key.
		/// </summary>
		private Dictionary<string, WordARInteractDefine> _WordARInteractByKey = new Dictionary<string, WordARInteractDefine>();
		/// <summary>
		/// On a miss this returns def, and it logs only when def is null, so passing a fallback
		/// keeps a missing key silent. For example, an absent key with no default logs an error and
		/// returns null.
		/// </summary>
		public WordARInteractDefine GetWordARInteractByKey(string Key, WordARInteractDefine def = null)
		{
			WordARInteractDefine result;
			if (this._WordARInteractByKey.TryGetValue(Key, out result))
			{
				return result;
			}
			if (def == null)
			{
				this.TableLogger.ErrorLine("GetWordARInteractByKey failed, Key: {0}", Key);
			}
			return def;
		}
		public static void Deserialize(WordARInteractConfig ins, tabtoy.DataReader reader)
		{
			int tag;
			// Reads one tag per pass; only one tag value appends a row, and any other value leaves
			// the list unchanged.
			while ((tag = reader.ReadTag()) != -1)
			{
				if (tag == 0xa0000)
				{
					ins.WordARInteract.Add(reader.ReadStruct<WordARInteractDefine>(WordARInteractConfig.WordARInteractDefineDeserializeHandler));
				}
			}
			// Indexing runs after every row is read. Keys must be unique across rows, because
			// Dictionary.Add throws ArgumentException on a repeated key.
			for (int i = 0; i < ins.WordARInteract.Count; i++)
			{
				WordARInteractDefine current = ins.WordARInteract[i];
				ins._WordARInteractByKey.Add(current.Key, current);
			}
		}
		/// <summary>
		/// Fills one timeline node of an ApproachData list. ReadStruct reaches it through
		/// TimelineNodeDataDeserializeHandler, which binds this overload by its parameter type.
		/// </summary>
		public static void Deserialize(TimelineNodeData ins, tabtoy.DataReader reader)
		{
			int tag;
			while ((tag = reader.ReadTag()) != -1)
			{
				switch (tag)
				{
				case 0x50000:
					ins.Time = reader.ReadFloat();
					break;
				case 0x80001:
					ins.NType = reader.ReadEnum<NodeType>();
					break;
				case 0x60002:
					ins.GO = reader.ReadString();
					break;
				case 0x60003:
					ins.NodeStamp = reader.ReadString();
					break;
				}
			}
		}
		/// <summary>
		/// Repeated tags append, so each ImageTargets, CompleteDialog or ApproachData tag adds one
		/// entry and entries keep their order in the data. A repeated single-value tag overwrites
		/// the earlier value.
		/// </summary>
		public static void Deserialize(WordARInteractDefine ins, tabtoy.DataReader reader)
		{
			int tag;
			while ((tag = reader.ReadTag()) != -1)
			{
				switch (tag)
				{
				case 0x60000:
					ins.Key = reader.ReadString();
					break;
				case 0x60001:
					ins.ImageTargets.Add(reader.ReadString());
					break;
				case 0x60002:
					ins.BeforeInteractPrefabName = reader.ReadString();
					break;
				case 0x60003:
					ins.InteractPrefabName = reader.ReadString();
					break;
				case 0x60004:
					ins.GAFWordName = reader.ReadString();
					break;
				case 0x60005:
					ins.CompleteDialog.Add(reader.ReadString());
					break;
				case 0x60006:
					ins.ApproachDialogue = reader.ReadString();
					break;
				case 0x60007:
					ins.SongName = reader.ReadString();
					break;
				case 0x90008:
					// Each timeline node is read as a nested struct inside the interact row, using
					// the timeline handler.
					ins.ApproachData.Add(reader.ReadStruct<TimelineNodeData>(WordARInteractConfig.TimelineNodeDataDeserializeHandler));
					break;
				}
			}
		}
		/// <summary>
		/// Each delegate binds the Deserialize overload whose first parameter matches its type
		/// argument; that binding is how ReadStruct reaches the right reader.
		/// </summary>
		private static tabtoy.DeserializeHandler<WordARInteractConfig> WordARInteractConfigDeserializeHandler = WordARInteractConfig.Deserialize;
		private static tabtoy.DeserializeHandler<TimelineNodeData> TimelineNodeDataDeserializeHandler = WordARInteractConfig.Deserialize;
		private static tabtoy.DeserializeHandler<WordARInteractDefine> WordARInteractDefineDeserializeHandler = WordARInteractConfig.Deserialize;
	}
	public class WordARInteractDefine
	{
		public string Key = string.Empty;
		public List<string> ImageTargets = new List<string>();
		public string BeforeInteractPrefabName = string.Empty;
		public string InteractPrefabName = string.Empty;
		public string GAFWordName = string.Empty;
		public List<string> CompleteDialog = new List<string>();
		public string ApproachDialogue = string.Empty;
		public string SongName = string.Empty;
		public List<TimelineNodeData> ApproachData = new List<TimelineNodeData>();
	}
	public class TimelineNodeData
	{
		public float Time;
		public NodeType NType;
		public string GO = string.Empty;
		public string NodeStamp = string.Empty;
	}
	public class WordAssetConfig
	{
		public tabtoy.Logger TableLogger = new tabtoy.Logger();
		public List<WordAssetDefine> WordAsset = new List<WordAssetDefine>();
		private Dictionary<string, WordAssetDefine> _WordAssetByKey = new Dictionary<string, WordAssetDefine>();
		public WordAssetDefine GetWordAssetByKey(string Key, WordAssetDefine def = null)
		{
			WordAssetDefine result;
			if (this._WordAssetByKey.TryGetValue(Key, out result))
			{
				return result;
			}
			if (def == null)
			{
				this.TableLogger.ErrorLine("GetWordAssetByKey failed, Key: {0}", Key);
			}
			return def;
		}
		public static void Deserialize(WordAssetConfig ins, tabtoy.DataReader reader)
		{
			int tag;
			while ((tag = reader.ReadTag()) != -1)
			{
				if (tag == 0xa0000)
				{
					ins.WordAsset.Add(reader.ReadStruct<WordAssetDefine>(WordAssetConfig.WordAssetDefineDeserializeHandler));
				}
			}
			// The unique-key rule from the interact table applies here too.
			for (int i = 0; i < ins.WordAsset.Count; i++)
			{
				WordAssetDefine current = ins.WordAsset[i];
				ins._WordAssetByKey.Add(current.Key, current);
			}
		}
		/// <summary>
		/// WordBeforeInteractSoundQueue gains one entry per repeated tag, in read order, while the
		/// other fields keep the last value read.
		/// </summary>
		public static void Deserialize(WordAssetDefine ins, tabtoy.DataReader reader)
		{
			int tag;
			while ((tag = reader.ReadTag()) != -1)
			{
				switch (tag)
				{
				case 0x60000:
					ins.Key = reader.ReadString();
					break;
				case 0x60001:
					ins.WordSoundName = reader.ReadString();
					break;
				case 0x60002:
					ins.WordRootSoundName = reader.ReadString();
					break;
				case 0x60003:
					ins.WordBeforeInteractSoundQueue.Add(reader.ReadString());
					break;
				case 0x60004:
					ins.ARImageTargetName = reader.ReadString();
					break;
				case 0x60005:
					ins.ARTrackedTargetName = reader.ReadString();
					break;
				case 0x60006:
					ins.GAFWordName = reader.ReadString();
					break;
				case 0x60007:
					ins.Family = reader.ReadString();
					break;
				}
			}
		}
		private static tabtoy.DeserializeHandler<WordAssetConfig> WordAssetConfigDeserializeHandler = WordAssetConfig.Deserialize;
		private static tabtoy.DeserializeHandler<WordAssetDefine> WordAssetDefineDeserializeHandler = WordAssetConfig.Deserialize;
	}
	public class WordAssetDefine
	{
		public string Key = string.Empty;
		public string WordSoundName = string.Empty;
		public string WordRootSoundName = string.Empty;
		public List<string> WordBeforeInteractSoundQueue = new List<string>();
		public string ARImageTargetName = string.Empty;
		public string ARTrackedTargetName = string.Empty;
		public string GAFWordName = string.Empty;
		public string Family = string.Empty;
	}
	public class WordSleepConfig
	{
		public tabtoy.Logger TableLogger = new tabtoy.Logger();
		public List<WordSleepDefine> WordSleep = new List<WordSleepDefine>();
		/// <summary>
		/// Keyed by int, unlike the two string-keyed tables.
		/// </summary>
		private Dictionary<int, WordSleepDefine> _WordSleepByKey = new Dictionary<int, WordSleepDefine>();
		/// <summary>
		/// A miss follows the same rule: GetWordSleepByKey(5) with no row 5 and no default logs
		/// "GetWordSleepByKey failed, Key: 5" and returns null.
		/// </summary>
		public WordSleepDefine GetWordSleepByKey(int Key, WordSleepDefine def = null)
		{
			WordSleepDefine result;
			if (this._WordSleepByKey.TryGetValue(Key, out result))
			{
				return result;
			}
			if (def == null)
			{
				this.TableLogger.ErrorLine("GetWordSleepByKey failed, Key: {0}", Key);
			}
			return def;
		}
		public static void Deserialize(WordSleepConfig ins, tabtoy.DataReader reader)
		{
			int tag;
			while ((tag = reader.ReadTag()) != -1)
			{
				if (tag == 0xa0000)
				{
					ins.WordSleep.Add(reader.ReadStruct<WordSleepDefine>(WordSleepConfig.WordSleepDefineDeserializeHandler));
				}
			}
			for (int i = 0; i < ins.WordSleep.Count; i++)
			{
				WordSleepDefine current = ins.WordSleep[i];
				ins._WordSleepByKey.Add(current.Key, current);
			}
		}
		/// <summary>
		/// Stores the four interval parts as read, with no normalizing, so 90 minutes stays Minute
		/// = 90 rather than one hour and 30 minutes.
		/// </summary>
		public static void Deserialize(TimeStruct ins, tabtoy.DataReader reader)
		{
			int tag;
			while ((tag = reader.ReadTag()) != -1)
			{
				switch (tag)
				{
				case 0x10000:
					ins.Day = reader.ReadInt32();
					break;
				case 0x10001:
					ins.Hour = reader.ReadInt32();
					break;
				case 0x10002:
					ins.Minute = reader.ReadInt32();
					break;
				case 0x10003:
					ins.Second = reader.ReadInt32();
					break;
				}
			}
		}
		public static void Deserialize(WordSleepDefine ins, tabtoy.DataReader reader)
		{
			int tag;
			while ((tag = reader.ReadTag()) != -1)
			{
				switch (tag)
				{
				case 0x10000:
					ins.Key = reader.ReadInt32();
					break;
				case 0x90001:
					// Replaces the preset TimeStruct with the one read. If this tag is absent, the
					// row keeps the preset one, with every part zero.
					ins.SleepInterval = reader.ReadStruct<TimeStruct>(WordSleepConfig.TimeStructDeserializeHandler);
					break;
				}
			}
		}
		private static tabtoy.DeserializeHandler<WordSleepConfig> WordSleepConfigDeserializeHandler = WordSleepConfig.Deserialize;
		private static tabtoy.DeserializeHandler<TimeStruct> TimeStructDeserializeHandler = WordSleepConfig.Deserialize;
		private static tabtoy.DeserializeHandler<WordSleepDefine> WordSleepDefineDeserializeHandler = WordSleepConfig.Deserialize;
	}
	public class TimeStruct
	{
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;
	}
	public class WordSleepDefine
	{
		public int Key;
		public TimeStruct SleepInterval = new TimeStruct();
	}
	/// <summary>
	/// Values run from None = 0 to Event = 3; a node with no type tag keeps None.
	/// </summary>
	public enum NodeType
	{
		None,
		GAF,
		Voice,
		Event
	}
}
