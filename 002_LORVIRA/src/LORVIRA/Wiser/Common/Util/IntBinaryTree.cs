/*
 * Keeps a set of integers in an unbalanced binary search tree. Insert walks down from the root,
 * going left for a smaller value and right for a larger one, and ignores a value already present.
 * Find follows the same path. There is no balancing, so sorted input such as 1, 2, 3 builds a
 * single right-leaning chain, and the recursion depth equals its length.
 */
namespace LORVIRA.Wiser.Common.Util
{
    /// <summary>
    /// Simple unbalanced binary search tree of integers. Duplicate values are ignored.
    /// </summary>
    public class IntBinaryTree
    {
        private Node root;

        public IntBinaryTree()
        {
        }

        /// <summary>
        /// The node is built before the empty check, so an empty tree simply takes it as the root.
        /// </summary>
        public void Insert(int value)
        {
            Node newNode = new Node();
            newNode.value = value;

            if (IsTreeEmpty())
            {
                root = newNode;
                return;
            }

            InsertNode(newNode, root);
        }

        private void InsertNode(Node newNode, Node existingNode)
        {
            // Value already in the tree
            if (existingNode.value == newNode.value)
                return;

            // For example, with root 5, inserting 3 goes left, and then inserting 4 goes left of 5
            // and right of 3.
            if (newNode.value < existingNode.value)
            {
                if (existingNode.left == null)
                    existingNode.left = newNode;
                else
                    InsertNode(newNode, existingNode.left);
            }
            else
            {
                if (existingNode.right == null)
                    existingNode.right = newNode;
                else
                    InsertNode(newNode, existingNode.right);
            }
        }

        /// <summary>
        /// An empty tree returns false without recursing.
        /// </summary>
        public bool Find(int value)
        {
            if (root == null)
                return false;

            return FindNode(root, value);
        }

        /// <summary>
        /// Returns false as soon as the needed child is null.
        /// </summary>
        private bool FindNode(Node node, int value)
        {
            if (node.value == value)
                return true;

            if (value < node.value)
            {
                if (node.left == null)
                    return false;
                return FindNode(node.left, value);
            }

            if (node.right == null)
                return false;
            return FindNode(node.right, value);
        }

        public bool IsTreeEmpty()
        {
            return root == null;
        }

        /// <summary>
        /// The left subtree holds only smaller values and the right subtree only larger ones.
        /// </summary>
        private class Node
        {
            public Node left;
            public Node right;
            public int value;

            public Node()
            {
            }
        }
    }
}
