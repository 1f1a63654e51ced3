/*
 * Runs a level-select screen whose pages sit side by side under one parent, spaced 3 world units
 * apart, so page n is centred when the parent is at x = -3n. While the pointer is held, the parent
 * follows the horizontal drag, and the page nearest world x = 0 becomes current with its dot lit.
 * On release, either NextPage or PrePage tweens the strip one step, or the strip snaps to the
 * current page. Start also sets the camera's music from GameData, and the back button or the
 * Android Escape key loads StartSurface.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {
	public tk2dSprite[] dots;
	public GameObject[] pages;
	public GameObject pagesParent;
	/// <summary>
	/// Index used in both dots and pages, so both arrays need at least as many entries as there are
	/// pages.
	/// </summary>
	private int  currentPage = 0;
	private int beginPage;
	private Vector3 begin;
	private Vector3 beginPagesPosition;
	private bool isTouch = false;
	public tk2dUIItem b_Goback;
	public GameObject loadingPlayerPrefs;
	/// <summary>
	/// Seconds the pointer has been held; it is reset on press and compared against 0.3 on release.
	/// </summary>
	private float touchTime = 0.05f;
	private int interval = 100;
	void OnEnable() {
		this.b_Goback.OnClick += this.StartSurface;
	}
	
	void OnDisable() {
		this.b_Goback.OnClick -= this.StartSurface;
	}
	
	private void StartSurface ()
	{
		Application.LoadLevel("StartSurface");
	}
	
	void Start ()
	{
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		Camera.main.audio.mute = (!GameData.isOnBgm);
		Camera.main.audio.volume = GameData.bgmValue;
		// Zero duration places the strip at once, at x = 0 for page 0.
		iTween.MoveTo(this.pagesParent, new Vector3(-3 * this.currentPage, 0, 0), 0);
	}
	
	void Update ()
	{
		
		if(Application.platform == RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer && Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("StartSurface");
		}
	
		if (Input.GetMouseButtonDown(0))
		{
			this.begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			this.beginPagesPosition = this.pagesParent.transform.position;
			// Page under the centre at press time, kept so the release can tell whether the drag
			// has already changed page.
			this.beginPage = this.GetCurrentPage();
			this.isTouch = true;
			touchTime = 0;
		}
		
		if (this.isTouch)
		{
			// Only x follows the pointer: the strip's start x plus the world-space pointer offset
			// since press, with y and z forced to 0.
			this.pagesParent.transform.position = new Vector3(this.beginPagesPosition.x + (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - this.begin.x) , 0, 0);	
			// The old dot is darkened before the index is recomputed, so the lit dot moves as soon
			// as another page crosses the centre.
			this.dots[this.currentPage].spriteId = this.dots[this.currentPage].GetSpriteIdByName("DarkDot");
			this.currentPage = this.GetCurrentPage();
			this.dots[this.currentPage].spriteId = this.dots[this.currentPage].GetSpriteIdByName("LightDot");
			touchTime += Time.deltaTime;			
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			this.isTouch = false;
			// A release within 0.3 seconds after moving more than 0.5 world units turns one page,
			// and a rightward drag goes back, unless the drag itself has already turned it. Any other
			// release snaps to the current page with no tween.
			if(touchTime <= 0.3f && this.currentPage == this.beginPage)
			{
				// For example, a drag of +0.8 world units calls PrePage, -0.8 calls NextPage, and
				// 0.3 snaps back.
				float dragDistance = Camera.main.ScreenToWorldPoint(Input.mousePosition).x- begin.x;
				if(dragDistance > 0.5f)
				{
					this.PrePage();
				}
				else if( dragDistance < -0.5f)
				{
					this.NextPage();
				}
				else
				{
					this.pagesParent.transform.position = new Vector3(-3 * this.currentPage, 0, 0);		
				}
			}
			else 
			{
					this.pagesParent.transform.position = new Vector3(-3 * this.currentPage, 0, 0);		
			}
		}
	}
	
	private void NextPage()
	{
		this.dots[this.currentPage].spriteId = this.dots[this.currentPage].GetSpriteIdByName("DarkDot");
		
		// Clamping keeps currentPage a valid index, so the last page tweens back to itself.
		if (this.currentPage < this.pages.Length -1)//If current page is the last page ,the next page is itself
		this.currentPage ++;

		this.dots[this.currentPage].spriteId = this.dots[this.currentPage].GetSpriteIdByName("LightDot");
		// The 0.2 second tween ends at the same -3 × index position the snap uses.
		iTween.MoveTo(this.pagesParent, new Vector3(-3 * this.currentPage, 0, 0), 0.2f);
	}

	private void PrePage()
	{
		this.dots[this.currentPage].spriteId = this.dots[this.currentPage].GetSpriteIdByName("DarkDot");
		
		// At page 0 the index stays put and the strip tweens back to page 0.
		if (this.currentPage >  0)	//If current page is the first page ,the previous page is itself
			this.currentPage--;
		
		this.dots[this.currentPage].spriteId = this.dots[this.currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(this.pagesParent, new Vector3(-3 * this.currentPage, 0, 0), 0.2f);
	}	

	private void ScalePages(float scale, float time = 0.2f)
	{
		for(int i = 0; i < this.pages.Length; i ++)
		{
			// Sets a uniform tween of each page's scale to the given value over 0.2 seconds.
			iTween.ScaleTo(this.pages[i], new Vector3(scale, scale, scale),0.2f );
		}
	}
	
	private void MovePages(float delta, float time)
	{
		for(int i = 0; i < this.pages.Length; i ++)
		{
			// Shifts each page by delta in x, relative to where it is now.
			iTween.MoveAdd(this.pages[i], new Vector3(delta, 0, 0), time);
		}
	}

	private int GetCurrentPage()
	{
		// Chooses the page whose world x is closest to 0. The strict > keeps the lower index on a
		// tie. With the parent at -4, pages at world -4, -1 and 2 give page 1.
		float nearestDistance = Mathf.Abs(this.pages[0].transform.position.x);
		int nearestPage = 0;
		for(int i = 1; i < this.pages.Length; i ++)
		{
			if (nearestDistance > Mathf.Abs(this.pages[i].transform.position.x) )
			{
				nearestPage = i;
				nearestDistance = Mathf.Abs(this.pages[i].transform.position.x);
			}
		}
		
		return nearestPage;
	}
	
	void OnGUI(){

	}

}
