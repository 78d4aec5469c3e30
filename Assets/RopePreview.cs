using UnityEngine;

// Plain stand-ins for the game's rope rendering (a 3D rope drawn into a render texture for the
// popups' previews): rendering is not rebuilt, so these only hand on the rope and its texture.

public enum RopeType
{
	Normal = 0,
	Steel = 1,
	Fire = 2,
	Laser = 3,
}

public class Rope
{
	public Table_RopeInfo mainInfo;
}

public class RopeFactory
{
	public Rope CreateRope(string prefabPath, Transform parent, Vector2 position)
	{
		return new Rope();
	}
}

public class UI3DRope : MonoBehaviour
{
	/// <summary>
	/// The camera that draws the rope into the preview texture.
	/// </summary>
	[SerializeField]
	public Camera ropeRenderTexture;

	public Rope Current { get; private set; }

	public void StartUI(Rope rope)
	{
		this.Current = rope;
	}

	public RenderTexture Create3DInstance(int ropeNo)
	{
		this.Current = new Rope { mainInfo = TableManager.Instance.GetRopeInfo(ropeNo) };
		return RenderTextureHelper.Instance.CreateRenderTexture("Rope3D");
	}

	public void OnDestroy()
	{
		this.Current = null;
	}
}

public class RenderTextureHelper : Singleton<RenderTextureHelper>
{
	private readonly System.Collections.Generic.Dictionary<string, RenderTexture> textures = new System.Collections.Generic.Dictionary<string, RenderTexture>();

	public RenderTexture CreateRenderTexture(string name)
	{
		DestroyRenderTexture(name);
		return this.textures[name] = new RenderTexture(256, 256, 16) { name = name };
	}

	public void DestroyRenderTexture(string name)
	{
		RenderTexture texture;
		if (this.textures.TryGetValue(name, out texture))
		{
			texture.Release();
			this.textures.Remove(name);
		}
	}
}
