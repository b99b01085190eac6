using UnityEngine;
 
namespace BE
{
	public class SceneIntro : MonoBehaviour {
		public CanvasGroup Logo;
		float fAge=0;
	   // Use this for initialization
	   void Awake () 
	   {
			Logo.alpha=0;
	   }
		
		void Start () 
		{
		
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Logo stays hidden for one second, fades in over two, then Lobby loads.
			if( fAge<3)
			{
				fAge+=Time.deltaTime;
				if( fAge>3)
				{
					Application.LoadLevel("Lobby");
				}
				else if( fAge>1)
				{
					Logo.alpha=(fAge-1)/2;
				}
			}
		}
	}
}
