/// <summary>
/// Custom-made binary tree for sorting and looking up integers.
/// </summary>
public class BinarySearchTree
{
    // Private member-data
    private BinarySearchTree.TreeNode root;

    public BinarySearchTree()
    {
        root = null;
    }

/// <summary>
/// Method to add a custom node to BinaryTree
/// </summary>
/// <param name="value"></param>
    public void Insert(int value)
    {
        // Declare and intialize a new node that will
        // be added to the list
        BinarySearchTree.TreeNode addingNode = new BinarySearchTree.TreeNode();
        addingNode.value = value;
                  
        //Check for root here
        if (this.empty())
        {
            //if no nodes in the BinaryTree set the current node to be the root node
            root = addingNode;
            return;
        }
        else
        {
            // Insertion recurses once per level, so depth equals tree height. Sorted input such as
            // 1, 2, 3 … n builds a single chain n levels deep.
            this.addHelper(addingNode, this.root);
            return;
        }
    
    }

    private void addHelper(BinarySearchTree.TreeNode addingNode, BinarySearchTree.TreeNode currNode)
    {

        // Duplicates are dropped, so each value is held once. Inserting 5 twice leaves one node.
        if (currNode.value == addingNode.value)
        {
            //drop values if they are already in the BinaryTree
            return;
        }

        if (addingNode.value < currNode.value)
            if (currNode.left == null)
            {
                currNode.left = addingNode;
                return;
            }
            else
            {
                addHelper(addingNode, currNode.left);
                return;
            }
        else if (addingNode.value > currNode.value)
        {
            if (currNode.right == null)
            {
                currNode.right = addingNode;
                return;
            }
            else
            {
                addHelper(addingNode, currNode.right);
                return;
            }
        }
    }


    /// <summary>
    ///  Method to search BinaryTree for a particular value
    /// </summary>
    /// <param name="value"></param>
    public bool Contains(int value)
    {
        //if root is null no nodes in the BinaryTree so breakout
        if (root == null)
        {
            // An empty tree contains nothing, so searchHelper is never called with a null node.
            return false;
        }

        //if nodes exist pass this method onto
        //the helper to continue the search
        else
        {
            return this.searchHelper(root, value);
        }
    }

    /// <summary>
    /// Helper method loops through a BinaryTree a compares a value passed in to the nodes
    /// comparing any match to the current node that is passed into this method.  Again,
    /// this is a recursive method meaning it calls itself until it finds the value being
    /// looked for.
    /// </summary>
    /// <param name="currNode"></param>
    /// <param name="value"></param>
    private bool searchHelper(BinarySearchTree.TreeNode currNode, int value)
    {
        //Check current node for the value being searched
        if (currNode.value == value)
        {
            // if found return true that the match has been found
            return true;
        }

        // continue to haed down the left side of the BinaryTree if the
        // value being looked is to the left of the match
        if (value < currNode.value)
        {
            // if left node is empty, this means the value was not found in the
            // BinaryTree so break out and return false
            if (currNode.left == null)
            {
                // In a search tree a smaller value can only be on the left, so an empty left child
                // ends the search.
                return false;
            }
            else
            {
                //if left node is not empty continue the search
                return searchHelper(currNode.left, value);

            }
        }

        // continue to head down the right side of the BinaryTree if the
        // value being searched for is to the right of the current node
        else
        {
            // if right node is empty, this means the value was not found in the
            // BinaryTree so break out and return false
            if (currNode.right == null)
            {
                return false;
            }
            else
            {
                //if the right node was not empty, continue the search
                return searchHelper(currNode.right, value);
            }
        }
    }

    /// <summary>
    /// Method to check to see if any nodes have been 
    /// initialized in this BinaryTree.
    /// </summary>
    public bool empty()
    {
        // The class has no removal, so once anything is inserted this always returns false.
        if(root == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Inner custom-made node class used by this BinaryTree
    private class TreeNode
    {
        /// <summary>
        /// A null child marks a missing subtree. The left side holds smaller values and the right
        /// side larger ones.
        /// </summary>
        public TreeNode left;
        public TreeNode right;
        public int value;

        public TreeNode()
        {
        }
    }
    
}
