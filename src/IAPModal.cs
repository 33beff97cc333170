using UnityEngine;

public class IAPModal : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Prenium_game()
    {
        IAPManager.instance.BuyPreniumGame();
    }

    public void No_ads()
    {
        IAPManager.instance.BuyNoAds();
    }

}
