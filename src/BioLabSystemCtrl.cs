/*
 * Serves as a hub panel that opens either the research subsystem or the combine subsystem and then
 * hides itself. The research system gets the inventory once, when Init(PlayerResearchInventory)
 * runs. The combine system is given the inventory and container again each time it opens, taken
 * from whichever Init overloads ran last. Awake finds its child buttons and the UI manager by
 * name, so those objects must exist in the scene.
 */
using UnityEngine;

public class BioLabSystemCtrl : MonoBehaviour
{
    public ResearchSystemCtrl	researchSystem;
    public CombineSystemCtrl	combineSystem;
    
    private PlayerResearchInventory	inventory;
	private ResearchContainer		container;

    private BtnCtrl research;
    private BtnCtrl combine;
    
    private UIMgr uiManager;

    void Awake() 
	{
        research = transform.Find("Research").GetComponent<BtnCtrl>();
        combine = transform.Find("Combine").GetComponent<BtnCtrl>();
		
		uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
    }
    
    public void Init(PlayerResearchInventory inventory)
	{
        this.inventory = inventory;
		researchSystem.Init(inventory);
    }
	
	public void Init(Container container)
	{
		// The as-cast leaves the container null if the argument is not a ResearchContainer, and
		// that null is then passed on to the combine system.
		this.container = container as ResearchContainer;
	}

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // The pressed state of both buttons is cleared before the panel is deactivated.
        research.OnPress(false);
        combine.OnPress(false);

        gameObject.SetActive(false);
    }

    public void Close()
    {
        researchSystem.Hide();
        combineSystem.Hide();
        Hide();
    }

    public void OnClose()
    {
        uiManager.Close();
    }

    public void OnResearchClick()
    {
        researchSystem.Init();
        researchSystem.Show();
        Hide();
    }

    public void OnCombineClick()
	{
		// Passing null opens the combine view with no item preselected.
		OnCombine(null);
    }
	
	public void OnCombine(ResearchItemCtrl item)
	{
		// The combine system is set up again on every open, so it always gets the latest inventory
		// and container, and the item may be null.
		combineSystem.Init(inventory);
		combineSystem.Init(container);
		combineSystem.Init(item);
		
		
		combineSystem.Show();
		Hide();
	}
    
    public void ResumeResearch()
    {
        researchSystem.ResumeResearch();
    }

    public void PauseResearch() 
	{
        researchSystem.PauseResearch();
    }
}
