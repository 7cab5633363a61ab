namespace AmazonTest
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [Serializable]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01")]
    public enum AudienceRating
    {
        G,
        PG,
        [XmlEnum("PG-13")]
        PG13,
        R,
        [XmlEnum("NC-17")]
        NC17,
        NR,
        Unrated,
        [XmlEnum("6")]
        Item6,
        [XmlEnum("12")]
        Item12,
        [XmlEnum("16")]
        Item16,
        [XmlEnum("18")]
        Item18,
        FamilyViewing,
    }

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void BrowseNodeLookupCompletedEventHandler(object sender, BrowseNodeLookupCompletedEventArgs e);

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CartAddCompletedEventHandler(object sender, CartAddCompletedEventArgs e);

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CartClearCompletedEventHandler(object sender, CartClearCompletedEventArgs e);

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CartCreateCompletedEventHandler(object sender, CartCreateCompletedEventArgs e);

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CartGetCompletedEventHandler(object sender, CartGetCompletedEventArgs e);

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CartModifyCompletedEventHandler(object sender, CartModifyCompletedEventArgs e);

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01")]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    public enum CartModifyRequestItemAction
    {
        MoveToCart,
        SaveForLater,
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01")]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    public enum Condition
    {
        All,
        New,
        Used,
        Collectible,
        Refurbished,
    }

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ItemLookupCompletedEventHandler(object sender, ItemLookupCompletedEventArgs e);

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01")]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    public enum ItemLookupRequestIdType
    {
        ASIN,
        UPC,
        SKU,
        EAN,
        ISBN,
    }

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ItemSearchCompletedEventHandler(object sender, ItemSearchCompletedEventArgs e);

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01")]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    public enum ItemSearchRequestAvailability
    {
        Available,
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01")]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    public enum RelatedItemsRelationship
    {
        Parents,
        Children,
    }

    [GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void SimilarityLookupCompletedEventHandler(object sender, SimilarityLookupCompletedEventArgs e);

    [Serializable]
    [GeneratedCode("wsdl", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2011-08-01")]
    public enum SimilarityLookupRequestSimilarityType
    {
        Intersection,
        Random,
    }
}
