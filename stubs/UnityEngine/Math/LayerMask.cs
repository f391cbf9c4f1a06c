// Stand-in for UnityEngine.LayerMask (Unity is not available here): only the members the game's scripts use.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		int m_Mask;

		static readonly string[] layerNames = new string[32];

		static LayerMask()
		{
			layerNames[0] = "Default";
			layerNames[1] = "TransparentFX";
			layerNames[2] = "Ignore Raycast";
			layerNames[4] = "Water";
			layerNames[5] = "UI";
		}

		// Stand-in only: lets the host fill in the project's user layers.
		public static void SetLayerName(int layer, string name)
		{
			if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException(nameof(layer));
			layerNames[layer] = string.IsNullOrEmpty(name) ? null : name;
		}

		public int value
		{
			get => m_Mask;
			set => m_Mask = value;
		}

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? layerNames[layer] ?? "" : "";

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(layerNames, layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null) throw new ArgumentNullException(nameof(layerNames));
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
