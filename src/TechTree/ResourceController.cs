/*
 * Tracks the live amount of one resource, starting at 0: Take withdraws only when enough remains,
 * Give adds, and Update refills over time.
 */
using TechTree.Model;
using UnityEngine;

namespace TechTree
{
	public class ResourceController
	{
		public Resource resource;
		public ResourceController (Resource resource)
		{
			this.resource = resource;
		}


		public float qty { get; private set; }
        public bool Take(float qty)
        {
            // Fails without changing qty if the result would go negative; taking everything
            // succeeds, so with qty 5, Take(5) leaves 0.
            if(this.qty - qty < 0)
            {
                return false;
            }

            this.qty -= qty;
            return true;
        }
        /// <summary>
        /// Give ignores maximumCapacity, so qty can exceed the cap; Update then stops refilling
        /// until qty drops below the cap again.
        /// </summary>
        public void Give(float qty)
        {
            this.qty += qty;
        }
        /// <summary>
        /// Call once per frame; e.g. rate 2 over 0.5 s adds 1. Replenishing stops at
        /// maximumCapacity when the resource has one.
        /// </summary>
        public void Update()
        {
            if(resource.autoReplenish && (!resource.hasMaximumCapacity || this.qty < resource.maximumCapacity))
            {
                this.qty += resource.autoReplenishRate * Time.deltaTime;
                if(resource.hasMaximumCapacity)
                    this.qty = Mathf.Min(this.qty, resource.maximumCapacity);
            }
        }
	}
}
