/*
 * Drives four player tentacles from a camera-style look transform. Each frame that the player is
 * alive, it casts a ray up to maxGrabDist to highlight grabbable objects and remember one as
 * hovered. It then reads the four tentacle buttons. A pressed tentacle throws what it holds at the
 * nearest living enemy on the ray, or else attacks or grabs the hovered object depending on its
 * health.
 */
using UnityEngine;

public class TentaclesController : MonoBehaviour
{
    public Tentacle topLeftTentacle;
    public Tentacle topRightTentacle;
    public Tentacle bottomLeftTentacle;
    public Tentacle bottomRightTentacle;
    public Transform lookTransform;
    private PlayerLogic player;
    private Grabbable hoveredGrabbable;
    private int maxGrabbableHealth;
    public float maxGrabDist = 20f;
    private Color grabbableHighlight = Color.red;
    private Color standardHighlight = Color.yellow;

    void Start()
    {
        // Update depends on this PlayerLogic on the same GameObject being present.
        player = GetComponent<PlayerLogic>();
    }

    void Update()
    {
        if (player.IsDead())
        {
            return;
        }
        RaycastHit[] hits = Physics.RaycastAll(lookTransform.position, lookTransform.forward, maxGrabDist);
        // Cleared each frame, so a stale target never survives once the ray misses.
        hoveredGrabbable = null;
        // If hit is grabbable, highlight the grabbable
        foreach (RaycastHit hit in hits)
        {
            Grabbable grabbable = hit.collider.GetComponent<Grabbable>();
            // Every grabbable along the ray is highlighted. RaycastAll gives no order, so
            // hoveredGrabbable is just whichever grabbable came last.
            if (grabbable && grabbable.IsGrabbable())
            {
                // Red marks objects at or below maxGrabbableHealth, which can be grabbed. Yellow
                // marks healthier ones, which get attacked instead.
                if (grabbable.healthHandler.Health() > maxGrabbableHealth)
                {
                    grabbable.highlighter.Highlight(standardHighlight);
                }
                else
                {
                    grabbable.highlighter.Highlight(grabbableHighlight);
                }
                hoveredGrabbable = grabbable;
            }
        }

        // If player presses a tentacle button, throw, attack or grab, depending on grabbable health
        Tentacle tentacle = null;
        // The else-if chain lets only one tentacle act per frame, with top-left taking priority.
        if (Input.GetButtonDown("Top Left Tentacle"))
        {
            tentacle = topLeftTentacle;
        }
        else if (Input.GetButtonDown("Top Right Tentacle"))
        {
            tentacle = topRightTentacle;
        }
        else if (Input.GetButtonDown("Bottom Left Tentacle"))
        {
            tentacle = bottomLeftTentacle;
        }
        else if (Input.GetButtonDown("Bottom Right Tentacle"))
        {
            tentacle = bottomRightTentacle;
        }
        if (tentacle)
        {
            if (tentacle.HasGrabbable())
            {
                // With no enemy on the ray, the throw aims 100 units straight ahead.
                Vector3 throwTarget = lookTransform.position + lookTransform.forward * 100;
                RaycastHit[] throwHits = Physics.RaycastAll(lookTransform.position, lookTransform.forward, 100f);
                // Starts above the 100-unit ray length, so the first living enemy hit is always
                // accepted. With enemies at 60 and 30 units, the one at 30 replaces 60 whichever
                // comes first.
                float minDistToEnemy = 5000f;
                foreach(RaycastHit hit in throwHits)
                {
                    HealthHandler handler = hit.collider.GetComponent<HealthHandler>();
                    if(handler && handler.team == Team.Enemy && handler.Health() > 0 && Vector3.Distance(lookTransform.position, handler.transform.position) < minDistToEnemy)
                    {
                        throwTarget = handler.transform.position;
                        minDistToEnemy = Vector3.Distance(lookTransform.position, handler.transform.position);
                    }
                }
                tentacle.ThrowTowardPos(throwTarget);
            }
            else if (hoveredGrabbable)
            {
                if (hoveredGrabbable.healthHandler.Health() > maxGrabbableHealth)
                {
                    tentacle.Attack(hoveredGrabbable);
                }
                else
                {
                    tentacle.Grab(hoveredGrabbable);
                }
            }
            else
            {
                // Pressing with nothing hovered still swings the tentacle, with no target.
                tentacle.Attack(null);
            }
        }
    }
}
