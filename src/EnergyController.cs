using UnityEngine;
using System.Collections;

// The following class control the player life.
public class EnergyController : MonoBehaviour{

	// The amount of energy at the moment the game start.
	public int StartingEnergy;

	// The amount of energy one GameObject heart must have to be full.
	public int EnergyPerHeart;

	// The GameObject heart.
	public GUITexture HeartGUI;

	// The max amount of heart allowed on each row.
	public int MaxHeartPerRow;

	// List of textures used to represent heart on each stage of energy.
	public Texture[] Images;

	// The ArrayList responsible to save all GameObject heart instantiated.
	private  ArrayList Hearts = new ArrayList();

	// The distance between the GameObject heart on the X axis.
	private float SpacingX;

	// The distance between the GameObject heart on the Y axis.
	private float SpacingY;

	// The current energy represented on the screen.
	private int CurrentEnergy;

	// The max energy represented on the screen.
	private int MaxEnergy;
	
	// Use this for initialization
	void Start () {

		CurrentEnergy = StartingEnergy;
		// Hearts sit one width apart; the Y spacing is negative, so extra rows go downward.
		SpacingX = HeartGUI.pixelInset.width;
		SpacingY = -HeartGUI.pixelInset.height;

		// Integer division drops any remainder, e.g. 10 energy at 4 per heart gives 2 hearts.
		AddHeart (StartingEnergy/EnergyPerHeart);
	}

	// This method is responsible to add more GameObject hearts.
	public void AddHeart (int n){
		
		for (int i = 0; i < n; i++){
			
			Transform instance = ((GameObject)Instantiate(HeartGUI.gameObject, transform.position, Quaternion.identity)).transform;
			instance.parent = transform;
			// With MaxHeartPerRow 5, the eighth heart (Count 7) goes to row 1, column 2.
			int row = Mathf.FloorToInt(Hearts.Count / MaxHeartPerRow);
			int column = (Hearts.Count - (row * MaxHeartPerRow));

			// Laid out at 32x32 in 1136x640 units, then scaled to the screen.
			instance.GetComponent<GUITexture>().pixelInset = new Rect(column * SpacingX, row * SpacingY, 32, 32);
			Android.ResizeGUITexture (instance.GetComponent<GUITexture>());
			Hearts.Add(instance);
		}
		
		MaxEnergy += n * EnergyPerHeart;
		// Adding hearts refills all energy, which overrides the StartingEnergy value set in Start.
		CurrentEnergy = MaxEnergy;
		UpdateHeart ();
	}
	
	// Modify the current energy with a desired amount
	public void ModifyEnergy(int amount){
		CurrentEnergy += amount;
		CurrentEnergy = Mathf.Clamp(CurrentEnergy, 0, MaxEnergy);
		UpdateHeart();
	}

	private void UpdateHeart () {
		
		bool PartHeartIsDone = false;
		int HeartFulls = 0;
		// Hearts before the partial one show full and hearts after it show Images[0].
		foreach (Transform heart in Hearts) {
			if(PartHeartIsDone){
				heart.guiTexture.texture = Images[0];
			} else {
				HeartFulls ++;
				if(CurrentEnergy >= HeartFulls*EnergyPerHeart){
					heart.guiTexture.texture = Images[Images.Length - 1];
				} else {
					// With EnergyPerHeart 8, 4 images and 11 energy, the second heart holds 3, so
					// it gets index 3*4/8 = 1.
					int EnergyOnThisHeart = EnergyPerHeart - ((EnergyPerHeart * HeartFulls) - CurrentEnergy);
					// The heart's share of its energy picks the image, so the index stays below
					// Images.Length whatever EnergyPerHeart is.
					int ImageIndex = EnergyOnThisHeart*Images.Length/EnergyPerHeart;
					// Any energy left on a heart shows at least image 1, never the empty image.
					if(ImageIndex == 0 && EnergyOnThisHeart > 0){
						ImageIndex = 1;
					}
					heart.guiTexture.texture = Images[ImageIndex];
					
					PartHeartIsDone = true;
				}
			}
  		}

		// Zero energy ends the run here, after the hearts are redrawn.
		if (CurrentEnergy == 0) {
			Application.LoadLevel("GameOver");
		}
	}
}
