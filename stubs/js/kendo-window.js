// Stand-in for Kendo UI's Window widget ($(el).kendoWindow(options), $(el).data('kendoWindow') with open/close/center/refresh/title): a fixed box with a title bar and an iframe.
(function ($) {
    function KendoWindow(element, options) {
        var self = this;
        this.options = $.extend({ title: '', width: '80%', height: '80%', visible: false, content: null }, options);
        this.element = $(element).addClass('k-window-standin').css({
            display: 'none', position: 'fixed', zIndex: 1000, background: '#fff', border: '1px solid #666',
            width: this.options.width, height: this.options.height, boxSizing: 'border-box'
        });
        this.titleBar = $('<span/>').text(this.options.title);
        var bar = $('<div/>').css({ background: '#ddd', padding: '2px 6px', height: '24px', boxSizing: 'border-box' }).append(this.titleBar)
            .append($('<a href="javascript:;" style="float:right">X</a>').click(function () { self.close(); }));
        this.iframe = $('<iframe frameborder="0"/>').css({ width: '100%', height: 'calc(100% - 24px)', border: 0 });
        this.element.empty().append(bar).append(this.iframe);
        if (this.options.content) this.refresh(this.options.content);
        if (this.options.visible) this.center().open();
    }
    KendoWindow.prototype = {
        open: function () { this.element.show(); return this; },
        close: function () {
            this.element.hide();
            if (typeof this.options.close === 'function') this.options.close.call(this);
            this.iframe.attr('src', 'about:blank');
            return this;
        },
        center: function () {
            this.element.css({ left: 0, right: 0, top: 0, bottom: 0, margin: 'auto' });
            return this;
        },
        refresh: function (opt) {
            var url = typeof opt === 'string' ? opt : (opt && opt.url);
            if (url) this.iframe.attr('src', url);
            return this;
        },
        title: function (text) {
            if (text === undefined) return this.titleBar.text();
            this.titleBar.text(text);
            return this;
        }
    };
    $.fn.kendoWindow = function (options) {
        return this.each(function () {
            if (!$(this).data('kendoWindow')) $(this).data('kendoWindow', new KendoWindow(this, options));
        });
    };
})(jQuery);
