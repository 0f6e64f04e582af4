/*
 * Wraps an element tree in nodes so that pending placeholders can be swapped for parsed elements
 * and the result written back. A node built from a container element recursively wraps each of
 * that container's Elements as child nodes. Traverse then replaces pending children bottom-up with
 * whatever the visit function returns. ToElement copies the node children back into each
 * container's Elements and returns the root value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    /// <summary>
    /// Container with element type "topBlock" that can serve as the root holding a message's
    /// top-level elements.
    /// </summary>
    public class BlockElement : Element, IContainerElement
    {
        public BlockElement() : base("topBlock")
        {

        }
        public List<Element> Elements { get; set; } = new List<Element>();
    }

    public class ElementTreeNode
    {
        public ElementTreeNode()
        {

        }


        /// <summary>
        /// Child nodes are built only when the value is a container, and any other value gives a
        /// leaf.
        /// </summary>
        public ElementTreeNode(Element value)
        {
            Value = value;
            if (value is IContainerElement)
            {
                foreach (var i in (value as IContainerElement).Elements)
                {
                    Children.Add(new ElementTreeNode(i));
                }
            }
        }


        public Element Value { get; set; }
        public ElementTreeNode Previous { get; set; }
        public ElementTreeNode Next { get; set; }
        public ElementTreeNode Parent { get; set; }
        public List<ElementTreeNode> Children { get; set; } = new List<ElementTreeNode>();

        /// <summary>
        /// Children are traversed before they are inspected, so deeper placeholders are replaced
        /// before those at this level. Each pending child is replaced in place by zero or more
        /// nodes built from visit's result, and other children are kept. The nodes built here are
        /// not traversed again in this call.
        /// </summary>
        public void Traverse(Func<Element, List<Element>> visit)
        {
            var newChildren = new List<ElementTreeNode>();
            foreach (var i in Children)
            {
                i.Traverse(visit);
                if (i.Value is PendingElement)
                {
                    var category = visit(i.Value).Select(t => new ElementTreeNode(t));
                    newChildren.AddRange(category);
                }
                else
                {
                    newChildren.Add(i);
                }
            }
            Children = newChildren;
        }

        /// <summary>
        /// Overwrites each container's Elements with the elements of its child nodes, so the
        /// returned value reflects what Traverse changed.
        /// </summary>
        internal Element ToElement()
        {
            if (Value is IContainerElement container)
            {
                container.Elements = Children.Select(t => t.ToElement()).ToList();
            }
            return Value;
        }
        /// <summary>
        /// Falls back to the default type-name text when the node has no value.
        /// </summary>
        public override string ToString()
        {
            if (Value != null)
            {
                return Value.ToString();
            }
            return base.ToString();
        }
    }
}
