using UnityEngine;

public class WarBallManager : MonoBehaviour {

	private PlayerRelativeControl 	PRC;	
	
	public	GameObject		defaultBonusPrafab; // префаб Бонуса по умолчанию (например, смешанного бонуса)
		
	public	GameObject[]	bodyPrefabs;		// массив Префабов тел для спавна в игре
	
	public	GameObject[]	bloodPrefabs;		// массив Префабовкропь для спавна в игре
	
	public static bool		endOfGame = false;  // закончена ли игра
	
	/// <summary>
	/// Maps the chosen ball slot to a blood effect; several slots share one effect. Indexes above 9
	/// leave bloodAnim unchanged. bloodPrefabs needs at least 4 entries.
	/// </summary>
	public void setBloodPrefab (int bodyIndex) {
		BallHealthSystem BallHS = PRC.warBall.GetComponent(typeof(BallHealthSystem)) as BallHealthSystem;
		
		switch (bodyIndex) {
				
			case (0) :
				BallHS.bloodAnim = bloodPrefabs[1]; // для машины
				break;
				
			case (1) :
				BallHS.bloodAnim = bloodPrefabs[2]; // для кодного робота
				break;
				
			case (2) :
				BallHS.bloodAnim = bloodPrefabs[3]; // для зомби
				break;
				
			case (3) :
				BallHS.bloodAnim = bloodPrefabs[0]; // для паука
				break;
				
			case (4) :
				BallHS.bloodAnim = bloodPrefabs[2]; // Ball01 - овощи/фрукт
				break;
				
			case (5) :
				BallHS.bloodAnim = bloodPrefabs[2]; // Ball02 - овощи/фрукт
				break;
				
			case (6) :
				BallHS.bloodAnim = bloodPrefabs[2]; // Ball03 - овощи/фрукт
				break;
				
			case (7) :
				BallHS.bloodAnim = bloodPrefabs[3]; // Ball04 - овощи/фрукт
				break;
				
			case (8) :
				BallHS.bloodAnim = bloodPrefabs[3]; // Ball05 - овощи/фрукт
				break;
				
			case (9) :
				BallHS.bloodAnim = bloodPrefabs[1]; // кость для Мопса
				break;
			
			default :
				break;
			
		}
	}
	
	/// <summary>
	/// Runs once per scene: blood effect, body swap and bonus spawn all depend on the icon chosen
	/// in the main menu.
	/// </summary>
	public void Awake () {
		Application.runInBackground = true; // Устанавливаем, чтобы игра работала в фоновом режиме
		endOfGame = false;
		PRC = this.gameObject.GetComponent(typeof(PlayerRelativeControl)) as PlayerRelativeControl;
		
		int				iconIndex = GUIManagerMainScene.GetPlayerIcon(); // номер слота с мячиком
	
	// -----------------------------------------------------------------------------------------------------------
	// устанавливаем префаб для создания капель крови
		
		setBloodPrefab (iconIndex);
		
	// -----------------------------------------------------------------------------------------------------------
	// Заменяем внутренность бола на мяч, соответствующий устанновленному игроком в слоте с идексом iconIndex

		var						BodyTemp = PRC.warBall.Find("BodyTemp"); // находим Тело, котоое мы хотим заменить
		
		GameObject				NewBody; // Новое тело
		
		// The new body takes the old child's position, and the prefab's rotation rather than the
		// ball's.
		NewBody = (GameObject)Instantiate (bodyPrefabs[iconIndex], BodyTemp.position, bodyPrefabs[iconIndex].transform.rotation); // создаем новое тело
		Destroy (BodyTemp.gameObject); // удаляем старое тело
		NewBody.transform.parent = PRC.warBall; // устанавливаем дочерним для мяча
		// Renamed to "Body" because RespawnScript looks up fx children under
		// transform.Find("Body"); any other name breaks respawn.
		NewBody.name = "Body"; // переименовываем тело
		
	//------------------------------------------------------------------------------------------------------------
	// создаем объект Бонуса, установленный в GameManager (или по умолчанию), если последний был уничтожен
		
		if (GamePlayOptions.currentBonusPrefab == null) { // если префаб не установлен на сцене в другом игровом объекте
			GamePlayOptions.currentBonusPrefab = defaultBonusPrafab; // устанавливем его как текущий
		}
		
		if (GamePlayOptions.currentBonusPrefab != null) { // если теперь GamePlayOptions.currentBonusPrefab не null
			Instantiate (GamePlayOptions.currentBonusPrefab, GamePlayOptions.currentBonusPrefab.transform.position, GamePlayOptions.currentBonusPrefab.transform.rotation);
		} else Debug.Log ("ERROR!!! Bonus wasn't instantiated");
		
	}
	
	/// <summary>
	/// Offline respawn; does nothing once endOfGame is set, so a finished match never brings balls
	/// back.
	/// </summary>
	public void Rebirth () {
		if (endOfGame) return; // если матч закончен
		PRC.warBall.gameObject.SetActiveRecursively(true); // включаем объект игрока
		PRC.warBall.gameObject.layer = LayerMask.NameToLayer("BallLayer"); // включаем физику для объекта игрока
		// Re-registers the player as a bot target after it was hidden while dead.
		AIManager.refreshTargetObjects (PRC.warBall, false); // делаем игрока видимым для бота
		PRC.stopMoving = false;
		PRC.rotateJoystick1.stopMoving = false;
		
		BallHealthSystem		BallHS = PRC.warBall.GetComponent(typeof(BallHealthSystem)) as BallHealthSystem;
		BallHS.Initialize();
		BallHS.playerWeapon.Rebirth();
		
		GameSingleton.FM.CreateFade (PRC.warBall.position + new Vector3(0, 0.7f, 0), PRC.warBall); // анимация и задержка при появлении игрока
	}
}
