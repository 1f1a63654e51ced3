// Stand-in of the NGUI types that the house ad uses: the button and event types are only
// declared; the texture widget keeps its material and shader (nothing is drawn).
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class EventDelegate { }

public class UITexture : MonoBehaviour
{
	public Material material;
	public Shader shader;
}
