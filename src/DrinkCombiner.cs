using UnityEngine;

public class DrinkCombiner : MonoBehaviour
{
    public static order GenerateCombination()
    {
        // Çay Türleri
        string[] teas = { "Yeşil Çay", "Siyah Çay", "Hibiscus Çayı", "Kelebek Çayı" };

        // Bubble Türleri
        string[] bubbles = { "Yaban Mersini", "Çilek", "Kivi", "Muz" };

        // Şurup Türleri
        string[] syrups = { "Vanilya", "Karpuz", "Ananas" };

        // Rastgele Çay türü seç
        string selectedTea = teas[Random.Range(0, teas.Length)];

        // 1-2 farklı bubble türü seç
        string bubble1;
        // The string "null" means no second bubble; Customer compares against this exact text.
        string bubble2 = "null";

        // Single-bubble and two-bubble orders are equally likely.
        if (Random.value < 0.5f) // %50 ihtimalle tek bubble
        {
            bubble1 = bubbles[Random.Range(0, bubbles.Length)];
        }
        else // %50 ihtimalle iki farklı bubble
        {
            bubble1 = bubbles[Random.Range(0, bubbles.Length)];
            // Rerolls until the second bubble differs; four distinct names make this end quickly.
            do
            {
                bubble2 = bubbles[Random.Range(0, bubbles.Length)];
            } while (bubble1 == bubble2); // Aynı bubble çıktıysa tekrar seç
        }

        // Rastgele şurup seç
        string selectedSyrup = syrups[Random.Range(0, syrups.Length)];

        // Every order has exactly one tea and one syrup.
        return new order(selectedTea, bubble1, bubble2, selectedSyrup);

    }
}



public class order
{
    public string tea;
    public string bubble1;
    public string bubble2;
    public string syrup;

    public order(string tea, string bubble1, string bubble2, string syrup)
    {
        this.tea = tea;
        this.bubble1 = bubble1;
        this.bubble2 = bubble2;
        this.syrup = syrup;
    }
}
