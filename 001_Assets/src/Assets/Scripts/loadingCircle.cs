/// <summary>
/// Sweeps a sprite's fill between 0 and 1 as a loading indicator: Hejka shows the object's own
/// UISprite faintly and repeats Anim every timeStep seconds, until Stop hides it and cancels the
/// repeat.
/// </summary>
[System.Serializable]
public class loadingCircle : UnityEngine.MonoBehaviour
{
   public float timeStep;
   public UISprite sprite;
   public double fill;
   public int tryb;
   public void  Hejka()
   {
  ((UISprite)gameObject.GetComponent(typeof(UISprite))).alpha = 0.1f;
  InvokeRepeating("Anim",timeStep,timeStep);
   }
   
   public void  Anim() 
   {
  if(tryb == 0)  { 

fill += 0.01f;
// tryb 0 fills and tryb 1 empties, with the sprite inverted at each end, so one sweep takes about
// 100 steps.
if(!(fill < 1.0f))  { 

tryb = 1;
sprite.invert = true;
	} 
	} else if (tryb == 1) { 

fill -= 0.01f;
if(!(fill > 0))  { 

tryb = 0;
sprite.invert = false;
	} 
	} 
sprite.fillAmount = (float)fill;
	} 
   public void  Stop() 
   {
  ((UISprite)gameObject.GetComponent(typeof(UISprite))).alpha = 0;
  CancelInvoke("Anim");
  CancelInvoke("Anim");
  CancelInvoke("Anim");
   }
   
   public  void Main() {
   }
}
