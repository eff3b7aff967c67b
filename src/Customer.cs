/*
 * Holds one customer's dialogue lines and, when setOrder is set, a random drink order created in
 * Awake and added as an extra line. Each frame it tracks the TeaCup standing in the CheckPos box.
 * While the Bell toggle is active, checkOrder grades that cup against the order, adds a verdict
 * line, restarts the newDia dialogue on this object, plays a bell clip and destroys the cup.
 * newDia calls finish when its first run ends; finish writes the order into the notebook text
 * under the camera canvas and sets the camera's order animator flag.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Customer : MonoBehaviour
{
    [Multiline] public List<string> dialogs = new List<string>();
    public string npcName;
    public bool setOrder;
    public GameObject canvas;


    public order order;

    public LayerMask cupLayer;
    public TeaCup myCup;

    /// <summary>
    /// Set after the first graded cup, so checkOrder does nothing more for this object.
    /// </summary>
    bool checkt;

    SpriteToggle zil;
    // Start is called before the first frame update
    public void Start()
    {
        // Find returns null when no object is named Bell, and the GetComponent call then throws.
        zil = GameObject.Find("Bell").GetComponent<SpriteToggle>();
    }
    // Update is called once per frame
    public void Update()
    {
        // Grading runs before the box query below, so it uses the cup found in the previous frame.
        if (zil.active)
        {
            checkOrder();
        }

        // CheckPos is looked up by name every frame. Its BoxCollider2D offset and size are added
        // in world units, unscaled and unrotated, to form an axis-aligned query box.
        Transform pos = GameObject.Find("CheckPos").transform;
        Collider2D[] cups = Physics2D.OverlapBoxAll(pos.position + (Vector3)pos.GetComponent<BoxCollider2D>().offset, pos.GetComponent<BoxCollider2D>().size, 0f, cupLayer);

        if (cups.Length != 0)
        {
            // The first collider with a TeaCup is the cup, as in Pourer and surup; with none,
            // myCup is null.
            foreach (Collider2D cup in cups)
            {
                if (cup.GetComponent<TeaCup>() != null)
                {
                    myCup = cup.GetComponent<TeaCup>();
                    break;
                }
                else
                {
                    myCup = null;
                }
            }

        }
        else
        {
            myCup = null;
        }
    }
    /// <summary>
    /// Awake runs before newDia's Start reads dialogs, so the order line is already added after the
    /// lines set in the inspector.
    /// </summary>
    public void Awake()
    {
        if (setOrder)
        {
            order = DrinkCombiner.GenerateCombination();
            // The literal text "null" marks a one-bubble order. DrinkCombiner leaves bubble2 as
            // that text when it picks a single bubble.
            if (order.bubble2 != "null")
            {
                dialogs.Add("Bana ordan bee " + order.syrup + " şuruplu , " + order.bubble1 + " ve " + order.bubble2 + " bubbleli  " + order.tea);
            }
            else
            {
                dialogs.Add("Bana ordan bee " + order.syrup + " şuruplu , " + order.bubble1 + " bubbleli  " + order.tea);

            }
        }
    }

    /// <summary>
    /// Builds a three-line list (tea, bubbles, syrup) for the notebook. Customers without an order
    /// skip all of it.
    /// </summary>
    public void finish()
    {

        if (setOrder)
        {
            string str;
            if (order.bubble2 != "null")
            {
                str = "-" + order.tea + " \n -" + order.bubble1 + " ve " + order.bubble2 + " bubble \n -" + order.syrup + " şurup";
            }
            else
            {
                str = "-" + order.tea + " \n -" + order.bubble1 + " bubble \n -" + order.syrup + " şurup";
            }

            // Children are found by name: Canvas, then Defter, then Text. If any link is missing,
            // Find returns null and this line throws.
            Camera.main.transform.Find("Canvas").Find("Defter").Find("Text").GetComponent<TMP_Text>().text = str;

            // checkOrder clears this flag again once a cup has been graded.
            Camera.main.GetComponent<Animator>().SetBool("order", true);
        }

    }

    /// <summary>
    /// Needs myCup from the previous Update. With no cup in the box it returns without setting
    /// checkt, so the bell can be rung again later.
    /// </summary>
    public void checkOrder()
    {
        if (!checkt)
        {
            if (myCup != null)
            {
                string mississues = "";
                // Full from 1 up: fills still pending when the pour button is released take it past 1.
                if (myCup.fill >= 1)
                {
                    // fillName comes from Pourer, so each pourer must use exactly the tea strings
                    // DrinkCombiner picks.
                    if (myCup.fillName != order.tea)
                    {
                        mississues += "Bu çayı istememiştim ";

                    }
                    // For a two-bubble order, both types need a count above zero. Having one of
                    // the two adds the first message below; having neither adds the second. Extra
                    // bubble types in the cup are not checked.
                    if (order.bubble2 != "null")
                    {
                        bool hasbubble1 = false;
                        bool hasbubble2 = false;
                        foreach (bubbles i in myCup.myBubbles)
                        {
                            if (i.type == order.bubble1)
                            {
                                if (i.count > 0)
                                {
                                    hasbubble1 = true;
                                }
                            }
                            if (i.type == order.bubble2)
                            {
                                if (i.count > 0)
                                {
                                    hasbubble2 = true;
                                }
                            }
                        }
                        if (!(hasbubble1 && hasbubble2))
                        {
                            if (hasbubble1 || hasbubble2)
                            {
                                mississues += "Bubble'ı eksik koymuşsun ";
                            }
                            else
                            {
                                mississues += "Bubble'ı yanlış koymuşsun ";
                            }
                        }
                    }
                    else
                    {
                        bool hasbubble1 = false;
                        foreach (bubbles i in myCup.myBubbles)
                        {
                            if (i.type == order.bubble1)
                            {
                                if (i.count > 0)
                                {
                                    hasbubble1 = true;
                                }
                            }
                        }
                        if (!hasbubble1)
                        {
                            mississues += "Bubble'ı yanlış Koymuşsun ";
                        }
                    }
                    // This is an exact text comparison with the order's syrup, so surup.surupName
                    // values must spell the names DrinkCombiner picks.
                    if (myCup.surupName != order.syrup)
                    {
                        mississues += "Şurubu yanlış Koymuşsun ";
                    }



                }
                else
                {
                    // For a fill below 1, any partial fill gets the not-full message and exactly 0
                    // gets the empty-cup message. Tea, bubble and syrup checks are skipped.
                    if (myCup.fill > 0)
                    {
                        mississues += "Tam Doldurmamışsın ";

                    }
                    else
                    {
                        mississues += "BOMBOŞ BARDAK MI ? ";

                    }
                }
                // An empty issue string means every check passed, so the thank-you line is added
                // instead.
                if (mississues == "") { mississues = "Teşekkürler kolay gelsin"; }
                dialogs.Add(mississues);

                // newDia left stage equal to the old line count. For example, after three lines
                // stage is 3, and the line just added is index 3. Enabling newDia and calling
                // Start by hand therefore types the verdict next.
                GetComponent<newDia>().enabled = true;
                GetComponent<newDia>().Start();
                canvas.SetActive(true);

                AudioSource a = gameObject.AddComponent<AudioSource>();
                a.clip = Resources.Load<AudioClip>("bell");
                a.Play();

                Camera.main.GetComponent<Animator>().SetBool("order", false);
                // Destroys the graded cup; checkt then blocks any further grading for this
                // customer.
                Destroy(myCup.gameObject);
                myCup = null;
                checkt = true;
            }
        }


    }

}
